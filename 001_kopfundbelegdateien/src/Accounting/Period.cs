using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    public class Period
    {
        [DeserializeAs(Name = "invoice_day_of_month")] public int InvoiceDayOfMonth { get; set; }
        [DeserializeAs(Name = "due_date_net")] public DueDate DueDateNet { get; set; }
        [DeserializeAs(Name = "due_date_cash_discount1")] public DueDate DueDateCashDiscount1 { get; set; }

        public DueDate DueDateCashDiscount2 { get; set; }
    }
}
