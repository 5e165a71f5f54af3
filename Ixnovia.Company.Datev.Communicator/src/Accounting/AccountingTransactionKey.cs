/*
 * Receives one key record from a REST response, with RestSharp matching each JSON field to the
 * name in its DeserializeAs attribute. Fields the response leaves out keep their initial values:
 * Id stays "0", the other strings stay empty, numbers stay 0 and both dates stay
 * DateTime.MinValue.
 */
using System;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class AccountingTransactionKey
  {
    [DeserializeAs(Name = "id")]
    public String Id { get; set; } = "0";
    [DeserializeAs(Name = "additional_function")]
    public String AdditionalFunction { get; set; } = "";
    [DeserializeAs(Name = "caption")]
    public String Caption { get; set; } = "";
    [DeserializeAs(Name = "cases_related_to_goods_and_services")]
    public int CasesRelatedToGoodsAndServices { get; set; }
    [DeserializeAs(Name = "date_from")]
    public DateTime DateFrom { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "date_to")]
    public DateTime DateTo { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "number")]
    public int Number { get; set; }
    [DeserializeAs(Name = "tax_rate")]
    public decimal TaxRate { get; set; }
  }
}
