/*
 * Holds advance-payment data that RestSharp fills from a response by the JSON names in each
 * DeserializeAs attribute.
 */
using System;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class AdvancePayment
  {
    /// <summary>
    /// The numeric fields are nullable, so a field the response omits stays null and can be told
    /// apart from an actual 0.
    /// </summary>
    [DeserializeAs(Name = "case_related_to_goods_and_service")]
    public int? CaseRelatedToGoodsAndService { get; set; }
    [DeserializeAs(Name = "eu_member_state")]
    public string EuMemberState { get; set; }
    [DeserializeAs(Name = "eu_tax_rate")]
    public Decimal? EuTaxRate { get; set; }
    [DeserializeAs(Name = "order_number")]
    public string OrderNumber { get; set; }
    [DeserializeAs(Name = "record_type")]
    public string RecordType { get; set; }
    [DeserializeAs(Name = "revenue_account")]
    public int? RevenueAccount { get; set; }
    [DeserializeAs(Name = "tax_key")]
    public int? TaxKey { get; set; }



  }
}
