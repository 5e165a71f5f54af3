/*
 * Holds one fiscal year's settings as read from a JSON response: RestSharp maps each snake_case
 * name in the DeserializeAs attributes onto the matching property. A property whose name is
 * missing from the response keeps its initial value, so strings stay empty, numbers zero and flags
 * false.
 */
using System;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    public class FiscalYear
    {
        [DeserializeAs(Name = "account_length")] public int AccountLength { get; set; }
        [DeserializeAs(Name = "account_system")] public int AccountSystem { get; set; }
        [DeserializeAs(Name = "client_number")] public int ClientNumber { get; set; }
        [DeserializeAs(Name = "consultant_number")] public int ConsultantNumber { get; set; }
        [DeserializeAs(Name = "creditor_term_of_payment_id")] public int CreditorTermOfPaymentId { get; set; }
        [DeserializeAs(Name = "debitor_term_of_payment_id")] public int DebitorTermOfPaymentId { get; set; }
        [DeserializeAs(Name = "is_invoice_date_check_on")] public bool IsInvoiceDateCheckOn { get; set; }
        [DeserializeAs(Name = "is_using_delivery_date")] public bool IsUsingDeliveryDate { get; set; }
        [DeserializeAs(Name = "is_using_receivable_type")] public bool IsUsingReceivableType { get; set; }
        /// <summary>
        /// The identifier is kept as a string, unlike the integer numbers above, so it is never
        /// parsed as a number.
        /// </summary>
        [DeserializeAs(Name = "id")] public string Id { get; set; } = "";
        /// <summary>
        /// Begin and End start as DateTime.MinValue, so an unset bound can be told apart from a
        /// real one.
        /// </summary>
        [DeserializeAs(Name = "begin")] public DateTime Begin { get; set; } = new DateTime();
        [DeserializeAs(Name = "currency_code")] public string CurrencyCode { get; set; } = "";
        [DeserializeAs(Name = "end")] public DateTime End { get; set; } = new DateTime();
        [DeserializeAs(Name = "national_right")] public string NationalRight { get; set; } = "";
        [DeserializeAs(Name = "taxation_method")] public string TaxationMethod { get; set; } = "";
    } //class end
}
