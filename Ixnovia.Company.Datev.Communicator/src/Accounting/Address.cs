/*
 * Carries one address record deserialized by RestSharp, with each property bound to the snake_case
 * JSON key in its DeserializeAs attribute. Strings start empty, so an absent key yields "" instead
 * of null.
 */
using System;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class Address
  {
    [DeserializeAs(Name = "id")]
    public String Id { get; set; } = "";
    [DeserializeAs(Name = "additional_correspondence_title")]
    public String AdditionalCorrespondenceTitle { get; set; } = "";
    [DeserializeAs(Name = "additional_delivery_text1")]
    public String AdditionalDeliveryText1 { get; set; } = "";
    [DeserializeAs(Name = "additional_delivery_text2")]
    public String AdditionalDeliveryText2 { get; set; } = "";
    [DeserializeAs(Name = "address_appendix")]
    public String AddressAppendix { get; set; } = "";
    /// <summary>
    /// AddressManuallyEdited keeps the raw string from address_manually_edited, while
    /// IsAddressManuallyEdited below is a bool from a separate key. The two are filled
    /// independently, and nothing here keeps them in step.
    /// </summary>
    [DeserializeAs(Name = "address_manually_edited")]
    public String AddressManuallyEdited { get; set; } = "";
    [DeserializeAs(Name = "address_type")]
    public String AddressType { get; set; } = "";
    /// <summary>
    /// AddressUsageType has its own type rather than a string, and it keeps that type's default
    /// value when the key is absent.
    /// </summary>
    [DeserializeAs(Name = "address_usage_type")]
    public AddressUsageType AddressUsageType { get; set; }
    [DeserializeAs(Name = "city")]
    public String City { get; set; } = "";
    [DeserializeAs(Name = "country_code")]
    public String CountryCode { get; set; } = "";
    [DeserializeAs(Name = "individual_shipping_information")]
    public String IndividualShippingInformation { get; set; } = "";
    [DeserializeAs(Name = "is_address_manually_edited")]
    public Boolean IsAddressManuallyEdited { get; set; }
    [DeserializeAs(Name = "note")]
    public String Note { get; set; } = "";
    [DeserializeAs(Name = "post_office_box")]
    public String PostOfficeBox { get; set; } = "";
    [DeserializeAs(Name = "postal_code")]
    public String PostalCode { get; set; } = "";
    [DeserializeAs(Name = "street")]
    public String Street { get; set; } = "";
    /// <summary>
    /// ValidFrom and ValidTo have no initializer but still start at DateTime.MinValue, the default
    /// of the struct.
    /// </summary>
    [DeserializeAs(Name = "valid_from")]
    public DateTime ValidFrom { get; set; }
    [DeserializeAs(Name = "valid_to")]
    public DateTime ValidTo { get; set; }


  }
}
