namespace oblaDor.Web
{
    /// <summary>
    /// Eine Zeile der Abrechnungsdaten (Export-Log) für die ixnovia-Webservices.
    /// </summary>
    public class BillingInfo
    {
        public int MandateID;
        public int SourceObjectID;
        public int BillingYear;
        public int BillingMonth;
        public System.DateTime BookingDate;
        public int BookingTypeID;
        public int BillingBookings;

        public BillingInfo(int MandateID, int SourceObjectID, int BillingYear, int BillingMonth, System.DateTime BookingDate, int BookingTypeID, int BillingBookings)
        {
            this.MandateID = MandateID;
            this.SourceObjectID = SourceObjectID;
            this.BillingYear = BillingYear;
            this.BillingMonth = BillingMonth;
            this.BookingDate = BookingDate;
            this.BookingTypeID = BookingTypeID;
            this.BillingBookings = BillingBookings;
        }
    }
}
