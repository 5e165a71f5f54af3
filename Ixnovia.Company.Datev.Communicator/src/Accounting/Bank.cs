/*
 * Describes one bank connection returned in JSON and filled by RestSharp through the key named in
 * each DeserializeAs attribute. It has no behaviour of its own. Domestic details such as account
 * number and bank code are held alongside IBAN and BIC as separate strings, and nothing here
 * checks that they agree.
 */
using System;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class Bank
  {
    [DeserializeAs(Name = "id")]
    public String Id { get; set; } = "";
    [DeserializeAs(Name = "bank_account_number")]
    public String BankAccountNumber { get; set; } = "";
    [DeserializeAs(Name = "bank_code")]
    public String BankCode { get; set; } = "";
    [DeserializeAs(Name = "bank_customer_number")]
    public String BankCustomerNumber { get; set; } = "";
    [DeserializeAs(Name = "bank_name")]
    public String BankName { get; set; } = "";
    [DeserializeAs(Name = "bic")]
    public String Bic { get; set; } = "";
    /// <summary>
    /// Zero stands for a missing key here and cannot be told apart from a zero the payload actually
    /// sent.
    /// </summary>
    [DeserializeAs(Name = "business_partner_bank_position")]
    public int BusinessPartnerBankPosition { get; set; }
    [DeserializeAs(Name = "country_code")]
    public String CountryCode { get; set; } = "";
    [DeserializeAs(Name = "currency_code")]
    public String CurrencyCode { get; set; } = "";
    [DeserializeAs(Name = "differing_account_holder")]
    public String DifferingAccountHolder { get; set; } = "";
    [DeserializeAs(Name = "iban")]
    public String Iban { get; set; } = "";
    [DeserializeAs(Name = "is_business_partner_bank")]
    public bool IsBusinessPartnerBank { get; set; }
    [DeserializeAs(Name = "sepa_mandate_reference")]
    public String SepaMandateReference { get; set; } = "";
    [DeserializeAs(Name = "note")]
    public String Note { get; set; } = "";
    /// <summary>
    /// A missing valid_to leaves ValidTo at the minimum date, so a range check such as date &lt;=
    /// ValidTo would treat the bank entry as already expired.
    /// </summary>
    [DeserializeAs(Name = "valid_from")]
    public DateTime ValidFrom { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "valid_to")]
    public DateTime ValidTo { get; set; } = new DateTime(1, 1, 1);

  }
}
