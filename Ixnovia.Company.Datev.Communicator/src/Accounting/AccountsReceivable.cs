/*
 * Holds one receivable item as it is read from a JSON response. RestSharp fills each property from
 * the snake_case key named in its DeserializeAs attribute, and the class has no logic of its own.
 * A key that is absent from the payload leaves the initial value in place: strings read as empty
 * rather than null, numbers as zero, flags as false and dates as the first day of year 1. Callers
 * that must tell a missing value from a real one have to test for these defaults.
 */
using System;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class AccountsReceivable
  {
    /// <summary>
    /// Id is typed as a string, so callers should not assume it parses as a number.
    /// </summary>
    [DeserializeAs(Name = "id")]
    public String Id { get; set; } = "";
    [DeserializeAs(Name = "account_number")]
    public int AccountNumber { get; set; }
    /// <summary>
    /// Money values use decimal, so an amount such as 0.10 is held exactly, without binary
    /// floating-point rounding.
    /// </summary>
    [DeserializeAs(Name = "amount_debit")]
    public decimal AmountDebit { get; set; }
    [DeserializeAs(Name = "amount_credit")]
    public decimal AmountCredit { get; set; }
    [DeserializeAs(Name = "amount_entered")]
    public decimal AmountEntered { get; set; }
    [DeserializeAs(Name = "assessment_year")]
    public int AssessmentYear { get; set; }
    [DeserializeAs(Name = "business_partner_bank_position")]
    public int BusinessPartnerBankPosition { get; set; }
    [DeserializeAs(Name = "circumstance_type")]
    public int CircumstanceType { get; set; }
    [DeserializeAs(Name = "client_bank_position")]
    public int ClientBankPosition { get; set; }
    [DeserializeAs(Name = "contra_account_number")]
    public int ContraAccountNumber { get; set; }
    [DeserializeAs(Name = "due_days")]
    public int DueDays { get; set; }
    [DeserializeAs(Name = "dunning_level")]
    public int DunningLevel { get; set; }
    /// <summary>
    /// ExchangeRate is zero when the key is missing, and dividing a decimal by zero throws
    /// DivideByZeroException, so check it before converting amounts with it.
    /// </summary>
    [DeserializeAs(Name = "exchange_rate")]
    public decimal ExchangeRate { get; set; }
    /// <summary>
    /// A missing has_dunning_block reads the same as an explicit false, because bool properties
    /// start at false.
    /// </summary>
    [DeserializeAs(Name = "has_dunning_block")]
    public bool HasDunningBlock { get; set; }
    [DeserializeAs(Name = "has_interest_block")]
    public bool HasInterestBlock { get; set; }
    [DeserializeAs(Name = "is_cleared")]
    public bool IsCleared { get; set; }
    [DeserializeAs(Name = "is_condensed")]
    public bool IsCondensed { get; set; }
    [DeserializeAs(Name = "kost_quantity")]
    public decimal KostQuantity { get; set; }
    [DeserializeAs(Name = "open_balance_of_item")]
    public decimal OpenBalanceOfItem { get; set; }
    [DeserializeAs(Name = "posting_record_number")]
    public int PostingRecordNumber { get; set; }
    [DeserializeAs(Name = "tax_rate")]
    public decimal TaxRate { get; set; }
    [DeserializeAs(Name = "term_of_payment_id")]
    public int TermOfPaymentId { get; set; }
    [DeserializeAs(Name = "accounting_sequence_id")]
    public String AccountingSequenceId { get; set; } = "";
    [DeserializeAs(Name = "assigned_due_date")]
    public DateTime AssignedDueDate { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "currency_code")]
    public String CurrencyCode { get; set; } = "";
    [DeserializeAs(Name = "date")]
    public DateTime Date { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "debit_credit_identifier")]
    public String DebitCreditIdentifier { get; set; } = "";
    [DeserializeAs(Name = "document_field1")]
    public String DocumentField1 { get; set; } = "";
    [DeserializeAs(Name = "document_field2")]
    public String DocumentField2 { get; set; } = "";
    [DeserializeAs(Name = "document_link")]
    public String DocumentLink { get; set; } = "";
    [DeserializeAs(Name = "due_date")]
    public DateTime DueDate { get; set; } = new DateTime(1, 1, 1);
    /// <summary>
    /// The three dunning dates are separate properties rather than a list, so each one must be
    /// checked against DateTime.MinValue on its own.
    /// </summary>
    [DeserializeAs(Name = "dunning_date1")]
    public DateTime DunningDate1 { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "dunning_date2")]
    public DateTime DunningDate2 { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "dunning_date3")]
    public DateTime DunningDate3 { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "evidence_type")]
    public String EvidenceType { get; set; } = "";
    [DeserializeAs(Name = "kost1_cost_center_id")]
    public String Kost1CostCenterId { get; set; } = "";
    [DeserializeAs(Name = "kost2_cost_center_id")]
    public String Kost2CostCenterId { get; set; } = "";
    /// <summary>
    /// MinorDifference is a string rather than a decimal, so it must be parsed before any
    /// arithmetic.
    /// </summary>
    [DeserializeAs(Name = "minor_difference")]
    public String MinorDifference { get; set; } = "";
    [DeserializeAs(Name = "open_item_indicator")]
    public String OpenItemIndicator { get; set; } = "";
    [DeserializeAs(Name = "open_item_number")]
    public String OpenItemNumber { get; set; } = "";
    [DeserializeAs(Name = "payment_inidicator")]
    public String PaymentIndicator { get; set; } = "";
    [DeserializeAs(Name = "payment_method_type")]
    public String PaymentMethodType { get; set; } = "";
    [DeserializeAs(Name = "posting_description")]
    public String PostingDescription { get; set; } = "";
    [DeserializeAs(Name = "receivables_type_id")]
    public String ReceivablesTypeId { get; set; } = "";
    [DeserializeAs(Name = "sepa_mandate_reference")]
    public String SepaMandateReference { get; set; } = "";
    /// <summary>
    /// TempDunningBlock holds a date, not a flag like HasDunningBlock, and it keeps the minimum
    /// value when no date is given.
    /// </summary>
    [DeserializeAs(Name = "temp_dunning_block")]
    public DateTime TempDunningBlock { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "various_address_id")]
    public String VariousAddressId { get; set; } = "";
  }
}
