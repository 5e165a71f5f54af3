using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class Creditor
  {
    [DeserializeAs(Name = "id")]
    public string Id { get; set; } = "";

    [DeserializeAs(Name = "account_number")]
    public int AccountNumber { get; set; }

    [DeserializeAs(Name = "addressee_id")]
    public string AddresseeId { get; set; } = "";

    [DeserializeAs(Name = "business_partner_number")]
    public string BusinessPartnerNumber { get; set; } = "";

    [DeserializeAs(Name = "business_partner_relation_id")]
    public string BusinessPartnerRelationId { get; set; } = "";

    [DeserializeAs(Name = "caption")]
    public string Caption { get; set; } = "";

    [DeserializeAs(Name = "complimentary_close")]
    public string ComplimentaryClose { get; set; } = "";

    [DeserializeAs(Name = "correspondence_title")]
    public string CorrespondenceTitle { get; set; } = "";

    [DeserializeAs(Name = "date_last_modification")]
    public DateTime DateLastModification { get; set; } = new DateTime(1, 1, 1);

    [DeserializeAs(Name = "eu_vat_id_country_code")]
    public string EuVatIdCountryCode { get; set; } = "";

    [DeserializeAs(Name = "eu_vat_id_number")]
    public string EuVatIdNumber { get; set; } = "";

    [DeserializeAs(Name = "is_business_partner_active")]
    public bool IsBusinessPartnerActive { get; set; }

    [DeserializeAs(Name = "legal_entity_type")]
    public string LegalEntityType { get; set; } = "";

    [DeserializeAs(Name = "salutation")]
    public string Salutation { get; set; } = "";

    [DeserializeAs(Name = "short_name")]
    public string ShortName { get; set; } = "";

    [DeserializeAs(Name = "third_party_number")]
    public string ThirdPartyNumber { get; set; } = "";


    [DeserializeAs(Name = "accounting_information")]
    public CreditorAccountingInformation AccountingInformation { get; set; }

    [DeserializeAs(Name = "natural_person")]
    public NaturalPerson NaturalPerson { get; set; }

    [DeserializeAs(Name = "legal_person")]
    public LegalPerson LegalPerson { get; set; }

    [DeserializeAs(Name = "not_Specified_person")]
    public NotSpecifiedPerson NotSpecifiedPerson { get; set; }

    [DeserializeAs(Name = "addresses")]
    public List<Address> Addresses { get; set; }

    [DeserializeAs(Name = "communications")]
    public List<Communication> Communications { get; set; }

    [DeserializeAs(Name = "banks")]
    public List<Bank> Banks { get; set; }
  }
}
