using System;
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    public class CreditorAccountingInformation
    {
        [DeserializeAs(Name = "alternative_contact_person")]
        public string AlternativeContactPerson { get; set; } = "";

        [DeserializeAs(Name = "client_bank_position")]
        public int ClientBankPosition { get; set; }

        [DeserializeAs(Name = "clerk")] public string Clerk { get; set; } = "";
        [DeserializeAs(Name = "contact_person")] public string ContactPerson { get; set; } = "";
        [DeserializeAs(Name = "currency_management")] public string CurrencyManagement { get; set; } = "";
        [DeserializeAs(Name = "is_insolvent")] public bool IsInsolvent { get; set; }
        [DeserializeAs(Name = "is_various_account")] public bool IsVariousAccount { get; set; }
        [DeserializeAs(Name = "language")] public string Language { get; set; } = "";
        [DeserializeAs(Name = "output_destination")] public string OutputDestination { get; set; } = "";
        [DeserializeAs(Name = "Term_of_payment_id")] public int TermOfPaymentId { get; set; }
        [DeserializeAs(Name = "payment_medium")] public string PaymentMedium { get; set; } = "";
        [DeserializeAs(Name = "tax_number")] public string TaxNumber { get; set; } = "";
        [DeserializeAs(Name = "temp_payment_block")] public DateTime TempPaymentBlock { get; set; } = new DateTime();

        /// <summary>
        /// Credit limit for the business partner account. A subsequent transmission and manual setting for the business partner account is required here. (Entire euro)
        /// </summary>
        [DeserializeAs(Name = "credit_limit")]
        public long CreditLimit { get; set; }

        /// <summary>
        /// Payment format for cash transactions.
        /// </summary>
        [DeserializeAs(Name = "payment_method")]
        public Int32 PaymentMethod { get; set; }

        /// <summary>
        /// Search descriptor for the accounting assistant. Only part of the legal form.
        /// </summary>
        [DeserializeAs(Name = "search_description")]
        public string SearchDescription { get; set; } = "";

        /// <summary>
        /// Individual field with additional notes about the business partner account available
        /// </summary>
        [DeserializeAs(Name = "individual_fields")]
        public List<IndividualField> IndividualFields { get; set; }
    } //class end
}
