namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    using RestSharp.Deserializers;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Repräsentiert einen Debitor im API Userspace
    /// </summary>
    public class Debitor
    {
        /// <summary>
        /// The number without area code but with control digit
        /// </summary>
        [DeserializeAs(Name = "account_number")]
        public int AccountNumber { get; set; }

        /// <summary>
        /// Unique identifier of the addressee at Datev
        /// </summary>
        [DeserializeAs(Name = "addressee_id")]
        public string AddresseeId { get; set; } = "";

        /// <summary>
        /// The account number of the business partner
        /// </summary>
        [DeserializeAs(Name = "business_partner_number")]
        public string BusinessPartnerNumber { get; set; } = "";

        /// <summary>
        /// Unique identifier of the business partner fiscal year relation at Datev
        /// </summary>
        [DeserializeAs(Name = "business_partner_relation_id")]
        public string BusinessPartnerRelationId { get; set; } = "";

        /// <summary>
        /// Caption of addressee
        /// </summary>
        [DeserializeAs(Name = "caption")]
        public string Caption { get; set; } = "";

        /// <summary>
        /// Complimentary close
        /// </summary>
        [DeserializeAs(Name = "complimentary_close")]
        public string ComplimentaryClose { get; set; } = "";

        /// <summary>
        /// Correspondence title for personal greetings in letters
        /// </summary>
        [DeserializeAs(Name = "correspondence_title")]
        public string CorrespondenceTitle { get; set; } = "";

        /// <summary>
        /// This marks the date on which the business partner record was defined or changed. This can be the register timestamp or the time of the last change.
        /// </summary>
        [DeserializeAs(Name = "date_last_modification")]
        public DateTime DateLastModification { get; set; } = new DateTime();

        /// <summary>
        /// Country code like defined in ISO 3166-1. This code must be entered as a capital letter.
        /// </summary>
        [DeserializeAs(Name = "eu_vat_id_country_code")]
        public string EuVatIdCountryCode { get; set; } = "";

        /// <summary>
        /// vat registration number without country code
        /// </summary>
        [DeserializeAs(Name = "eu_vat_id_number")]
        public string EuVatIdNumber { get; set; } = "";

        /// <summary>
        /// The legal form.
        /// </summary>
        [DeserializeAs(Name = "legal_entity_type")]
        public string LegalEntityType { get; set; } = "";

        /// <summary>
        /// Salutation for formatted letters
        /// </summary>
        [DeserializeAs(Name = "salutation")]
        public string Salutation { get; set; } = "";

        /// <summary>
        /// Short name, shortcut, matchcode
        /// </summary>
        [DeserializeAs(Name = "short_name")]
        public string ShortName { get; set; } = "";

        /// <summary>
        /// Reference to and from another accounting system.
        /// </summary>
        [DeserializeAs(Name = "third_party_number")]
        public string ThirdPartyNumber { get; set; } = "";

        /// <summary>
        /// Conditional attribute with specific details for accounting information.
        /// </summary>
        [DeserializeAs(Name = "accounting_Information")]
        public DebitorAccountingInformation AccountingInformation { get; set; }

        /// <summary>
        /// Business partner data, naming the name according to the data protection regulations.
        /// </summary>
        [DeserializeAs(Name = "is_business_partner_active")]
        public bool IsBusinessPartnerActive { get; set; }

        /// <summary>
        /// Natural person
        /// </summary>
        [DeserializeAs(Name = "natural_person")]
        public NaturalPerson NaturalPerson { get; set; }

        /// <summary>
        /// Legal person
        /// </summary>
        [DeserializeAs(Name = "legal_person")]
        public LegalPerson LegalPerson { get; set; }

        /// <summary>
        /// Unspecified person
        /// </summary>
        [DeserializeAs(Name = "not_Specified_person")]
        public NotSpecifiedPerson NotSpecifiedPerson { get; set; }

        /// <summary>
        /// A list of addresses with name and contact details.
        /// </summary>
        [DeserializeAs(Name = "addresses")]
        public List<Address> Addresses { get; set; }

        /// <summary>
        /// A list of communication possibilities with communication type and with this associated data.
        /// </summary>
        [DeserializeAs(Name = "communications")]
        public List<Communication> Communications { get; set; }

        /// <summary>
        /// A list of bank accounts with bank identification and account number.
        /// </summary>
        [DeserializeAs(Name = "banks")]
        public List<Bank> Banks { get; set; }

        /// <summary>
        ///		Unique identifier of the debitor at Datev
        /// </summary>
        [DeserializeAs(Name = "id")]
        public string Id { get; set; } = "";
    }

    public class DebitorAccountingInformation
    {
        /// <summary>
        /// Optional position for the arrangement of banks in forms for payment transactions
        /// </summary>
        [DeserializeAs(Name = "client_bank_position")]
        public int ClientBankPosition { get; set; }

        /// <summary>
        /// Credit limit for the business partner account. A subsequent transmission and manual setting for the business partner account is required here. (Entire euro)
        /// </summary>
        [DeserializeAs(Name = "credit_limit")]
        public long CreditLimit { get; set; }

        /// <summary>
        /// dunning interrest rate in percent
        /// </summary>
        [DeserializeAs(Name = "dunning_interest_rate1")]
        public decimal DunningInterestRate1 { get; set; }

        /// <summary>
        /// dunning interrest rate in percent
        /// </summary>
        [DeserializeAs(Name = "dunning_interest_rate2")]
        public decimal DunningInterestRate2 { get; set; }

        /// <summary>
        /// dunning interrest rate in percent
        /// </summary>
        [DeserializeAs(Name = "dunning_interest_rate3")]
        public decimal DunningInterestRate3 { get; set; }

        /// <summary>
        /// dunning limit as amount
        /// </summary>
        [DeserializeAs(Name = "dunning_limit_amount")]
        public decimal DunningLimitAmount { get; set; }

        /// <summary>
        /// dunning limit in percent
        /// </summary>
        [DeserializeAs(Name = "dunning_limit_percent")]
        public decimal DunningLimitPercent { get; set; }

        /// <summary>
        /// dunning level 1 dunning text
        /// </summary>
        [DeserializeAs(Name = "dunning_text1")]
        public string DunningText1 { get; set; }

        /// <summary>
        /// dunning level 2 dunning text
        /// </summary>
        [DeserializeAs(Name = "dunning_text2")]
        public string DunningText2 { get; set; }

        /// <summary>
        /// dunning level 3 dunning text
        /// </summary>
        [DeserializeAs(Name = "dunning_text3")]
        public string DunningText3 { get; set; }

        /// <summary>
        /// Is this business partner account incurring?
        /// </summary>
        [DeserializeAs(Name = "is_insolvent")]
        public bool IsInsolvent { get; set; }

        /// <summary>
        /// Does this business partner account manage sub-accounts?
        /// </summary>
        [DeserializeAs(Name = "is_various_account")]
        public bool IsVariousAccount { get; set; }

        /// <summary>
        /// Unique identifier of the terms of payments at Datev
        /// </summary>
        [DeserializeAs(Name = "term_of_payment_id")]
        public int TermOfPaymentId { get; set; }

        /// <summary>
        /// This statement says that according to the existing company terms and conditions no account statements or balance notes are sent to this business partner account. Only part of the legal form. If this attribute is present, please use this. If this element is absent, please evaluate the account statement details.
        /// </summary>
        [DeserializeAs(Name = "account_statement")]
        public string AccountStatement { get; set; } = "";

        /// <summary>
        /// An additional manual text for account statements of this business partner account. Only part of the legal form.
        /// </summary>
        [DeserializeAs(Name = "account_statement_text")]
        public string AccountStatementText { get; set; } = "";

        /// <summary>
        /// The place for note of another contact person for this business partner account. Only part of the legal form or generally at Datev in the description: contact_person_2 .
        /// </summary>
        [DeserializeAs(Name = "alternative_contact_person")]
        public string AlternativeContactPerson { get; set; } = "";

        /// <summary>
        /// Reference to the entry clerk Only part of the legal form or generally at Datev: write
        /// </summary>
        [DeserializeAs(Name = "clerk")]
        public string Clerk { get; set; } = "";

        /// <summary>
        /// The place for note of a contact person for this business partner account. In the Datev description: contact_person_1 Only part of the legal form.
        /// </summary>
        [DeserializeAs(Name = "contact_person")]
        public string ContactPerson { get; set; } = "";

        /// <summary>
        /// This specifies whether this business partner account manages or may manage foreign currency invoices.
        /// </summary>
        [DeserializeAs(Name = "currency_management")]
        public string CurrencyManagement { get; set; } = "";

        /// <summary>
        /// This specifies whether this business partner account is able to maintain accounting information to prepare a bank transfer transaction.
        /// </summary>
        [DeserializeAs(Name = "direct_debit")]
        public string DirectDebit { get; set; } = "";

        /// <summary>
        /// This information specifies whether and which dunning procedure instructions for this business partner account are valid in the Legal Entity
        /// </summary>
        [DeserializeAs(Name = "dunning_procedure")]
        public string DunningProcedure { get; set; } = "";

        /// <summary>
        /// This information specifies whether and which type of interest calculation instructions for this business partner account are valid in the Legal Entity
        /// </summary>
        [DeserializeAs(Name = "interest_calculation")]
        public string InterestCalculation { get; set; } = "";

        /// <summary>
        /// The language of this business partner account. The language key is based on the country code according to ISO 3166-1. The code must be entered in lowercase.
        /// </summary>
        [DeserializeAs(Name = "language")]
        public string Language { get; set; } = "";

        /// <summary>
        /// Output destination for invoices to the business partner account
        /// </summary>
        [DeserializeAs(Name = "output_destination")]
        public string OutputDestination { get; set; } = "";

        /// <summary>
        /// Tax number of the business partner account
        /// </summary>
        [DeserializeAs(Name = "tax_number")]
        public string TaxNumber { get; set; } = "";

        /// <summary>
        /// Expiry date of a temporary direct debit block. If a posting has been made in the same document after the specified expiry date, the direct debit block is no longer applied.
        /// </summary>
        [DeserializeAs(Name = "temp_direct_debit_block")]
        public DateTime TempDirectDebitBlock { get; set; } = new DateTime();

        /// <summary>
        /// Expiry date of a temporary dunning block. If an entry has been made in the same document after the specified expiry date, the dunning lock is no longer applied.
        /// </summary>
        [DeserializeAs(Name = "temp_dunning_block")]
        public DateTime TempDunningBlock { get; set; } = new DateTime();

        /// <summary>
        /// Individual field with additional notes about the business partner account available
        /// </summary>
        [DeserializeAs(Name = "individual_fields")]
        public List<IndividualField> IndividualFields { get; set; }
    }

    /// <summary>
    /// Repräsentiert einen Kreditor im API Userspace
    /// </summary>
    public class Creditor
    {
        /// <summary>
        /// The number without area code but with control digit
        /// </summary>
        [DeserializeAs(Name = "account_number")]
        public int AccountNumber { get; set; }

        /// <summary>
        /// Unique identifier of the addressee at Datev
        /// </summary>
        [DeserializeAs(Name = "addressee_id")]
        public string AddresseeId { get; set; } = "";

        /// <summary>
        /// The account number of the business partner
        /// </summary>
        [DeserializeAs(Name = "business_partner_number")]
        public string BusinessPartnerNumber { get; set; } = "";

        /// <summary>
        /// Unique identifier of the business partner fiscal year relation at Datev
        /// </summary>
        [DeserializeAs(Name = "business_partner_relation_id")]
        public string BusinessPartnerRelationId { get; set; } = "";

        /// <summary>
        /// Caption of addressee
        /// </summary>
        [DeserializeAs(Name = "caption")]
        public string Caption { get; set; } = "";

        /// <summary>
        /// Complimentary close
        /// </summary>
        [DeserializeAs(Name = "complimentary_close")]
        public string ComplimentaryClose { get; set; } = "";

        /// <summary>
        /// Correspondence title for personal greetings in letters
        /// </summary>
        [DeserializeAs(Name = "correspondence_title")]
        public string CorrespondenceTitle { get; set; } = "";

        /// <summary>
        /// This marks the date on which the business partner record was defined or changed. This can be the register timestamp or the time of the last change.
        /// </summary>
        [DeserializeAs(Name = "date_last_modification")]
        public DateTime DateLastModification { get; set; } = new DateTime();

        /// <summary>
        /// Country code like defined in ISO 3166-1. This code must be entered as a capital letter.
        /// </summary>
        [DeserializeAs(Name = "eu_vat_id_country_code")]
        public string EuVatIdCountryCode { get; set; } = "";

        /// <summary>
        /// vat registration number without country code
        /// </summary>
        [DeserializeAs(Name = "eu_vat_id_number")]
        public string EuVatIdNumber { get; set; } = "";

        /// <summary>
        /// The legal form.
        /// </summary>
        [DeserializeAs(Name = "legal_entity_type")]
        public string LegalEntityType { get; set; } = "";

        /// <summary>
        /// Salutation for formatted letters
        /// </summary>
        [DeserializeAs(Name = "salutation")]
        public string Salutation { get; set; } = "";

        /// <summary>
        /// Short name, shortcut, matchcode
        /// </summary>
        [DeserializeAs(Name = "short_name")]
        public string ShortName { get; set; } = "";

        /// <summary>
        /// Reference to and from another accounting system.
        /// </summary>
        [DeserializeAs(Name = "third_party_number")]
        public string ThirdPartyNumber { get; set; } = "";

        /// <summary>
        /// Conditional attribute with specific details for accounting information.
        /// </summary>
        [DeserializeAs(Name = "accounting_Information")]
        public CreditorAccountingInformation AccountingInformation { get; set; }

        /// <summary>
        /// Business partner data, naming the name according to the data protection regulations.
        /// </summary>
        [DeserializeAs(Name = "is_business_partner_active")]
        public bool IsBusinessPartnerActive { get; set; }

        /// <summary>
        /// Natural person
        /// </summary>
        [DeserializeAs(Name = "natural_person")]
        public NaturalPerson NaturalPerson { get; set; }

        /// <summary>
        /// Legal person
        /// </summary>
        [DeserializeAs(Name = "legal_person")]
        public LegalPerson LegalPerson { get; set; }

        /// <summary>
        /// Unspecified person
        /// </summary>
        [DeserializeAs(Name = "not_Specified_person")]
        public NotSpecifiedPerson NotSpecifiedPerson { get; set; }

        /// <summary>
        /// A list of addresses with name and contact details.
        /// </summary>
        [DeserializeAs(Name = "addresses")]
        public List<Address> Addresses { get; set; }

        /// <summary>
        /// A list of communication possibilities with communication type and with this associated data.
        /// </summary>
        [DeserializeAs(Name = "communications")]
        public List<Communication> Communications { get; set; }

        /// <summary>
        /// A list of bank accounts with bank identification and account number.
        /// </summary>
        [DeserializeAs(Name = "banks")]
        public List<Bank> Banks { get; set; }

        /// <summary>
        ///		Unique identifier of the creditor at Datev
        /// </summary>
        [DeserializeAs(Name = "id")]
        public string Id { get; set; } = "";
    }

}
