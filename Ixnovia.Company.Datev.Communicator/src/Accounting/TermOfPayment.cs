/*
 * Describes a payment term deserialized by RestSharp from snake_case JSON: two cash discount
 * percentages plus a due rule given as days or as a period.
 */
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    public class TermOfPayment
    {
        [DeserializeAs(Name = "cash_discount1_percentage")] public decimal CashDiscount1Percentage { get; set; }
        [DeserializeAs(Name = "cash_discount2_percentage")] public decimal CashDiscount2Percentage { get; set; }
        [DeserializeAs(Name = "id")] public string Id { get; set; } = "";
        [DeserializeAs(Name = "caption")] public string Caption { get; set; } = "";
        [DeserializeAs(Name = "due_type")] public string DueType { get; set; } = "";
        /// <summary>
        /// Unlike the strings, these nested values have no initializer, so an absent key leaves
        /// their type's default.
        /// </summary>
        [DeserializeAs(Name = "due_in_days")] public DueDays DueInDays { get; set; }
        [DeserializeAs(Name = "due_as_period")] public DueAsPeriod DueAsPeriod { get; set; }
    } //class end
}
