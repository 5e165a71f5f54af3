using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  /// <summary>
  /// Buchungssatz eines Buchungsstapels (accounting_records einer AccountingSequence)
  /// </summary>
  public class AccountingRecord
  {
    [JsonProperty(PropertyName = "date")]
    public DateTime Date { get; set; } = new DateTime(1, 1, 1);
    [JsonProperty(PropertyName = "account_number")]
    public int AccountNumber { get; set; }
    [JsonProperty(PropertyName = "contra_account_number")]
    public int ContraAccountNumber { get; set; }
    [JsonProperty(PropertyName = "amount")]
    public decimal Amount { get; set; }
    [JsonProperty(PropertyName = "debit_credit_identifier")]
    public string DebitCreditIdentifier { get; set; }
    [JsonProperty(PropertyName = "accounting_transaction_key")]
    public int? AccountingTransactionKey { get; set; }
    [JsonProperty(PropertyName = "cases_related_to_goods_and_services")]
    public int? CasesRelatedToGoodsAndServices { get; set; }
    [JsonProperty(PropertyName = "additional_functions_for_goods_and_services")]
    public int? AdditionalFunctionsForGoodsAndServices { get; set; }
    [JsonProperty(PropertyName = "delivery_date")]
    public DateTime? DeliveryDate { get; set; }
    [JsonProperty(PropertyName = "document_field1")]
    public string DocumentField1 { get; set; }
    [JsonProperty(PropertyName = "document_field2")]
    public string DocumentField2 { get; set; }
    [JsonProperty(PropertyName = "posting_description")]
    public string PostingDescription { get; set; }
    [JsonProperty(PropertyName = "kost1_cost_center_id")]
    public string Kost1CostCenterId { get; set; }
    [JsonProperty(PropertyName = "currency_code")]
    public string CurrencyCode { get; set; }
    [JsonProperty(PropertyName = "exchange_rate")]
    public decimal? ExchangeRate { get; set; }
    [JsonProperty(PropertyName = "base_transaction_amount")]
    public decimal? BaseTransactionAmount { get; set; }
    [JsonProperty(PropertyName = "additional_information")]
    public List<AdditionalInfo> AdditionalInformation { get; set; }

    /// <summary>
    /// Beliebiges Objekt des Aufrufers (z.B. die Quellzeile der Buchung); wird nicht übertragen.
    /// </summary>
    [JsonIgnore]
    public object Tag { get; set; }
  }
}
