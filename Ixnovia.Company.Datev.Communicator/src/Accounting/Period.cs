using System;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    /// <summary>
    /// Class for periodic time period specifications
    /// </summary>
    public class Period
    {
        [DeserializeAs(Name = "invoice_day_of_month")] public int InvoiceDayOfMonth { get; set; }
        [DeserializeAs(Name = "due_date_net")] public DueDate DueDateNet { get; set; }
        [DeserializeAs(Name = "due_date_cash_discount1")] public DueDate DueDateCashDiscount1 { get; set; }

        public DueDate DueDateCashDiscount2 { get; set; }

        /// <summary>
        /// time period in day
        /// </summary>
        [DeserializeAs(Name = "days")]
        public Int32 Days { get; set; }

        /// <summary>
        /// time period in months
        /// </summary>
        [DeserializeAs(Name = "months")]
        public Int32 Months { get; set; }

        /// <summary>
        /// time period in years
        /// </summary>
        [DeserializeAs(Name = "years")]
        public Int32 Years { get; set; }
    }
}
