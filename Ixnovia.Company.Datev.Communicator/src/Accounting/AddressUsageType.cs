/*
 * Holds the usage flags of an address, which RestSharp fills from a response through the
 * DeserializeAs names.
 */
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class AddressUsageType
  {
    /// <summary>
    /// The flags are independent, so several can be true at once, and a field missing from the
    /// response leaves its flag false.
    /// </summary>
    [DeserializeAs(Name = "is_correspondence_address")]
    public bool IsCorrespondenceAddress { get; set; }
    [DeserializeAs(Name = "is_default_payment_address")]
    public bool IsDefaultPaymentAddress { get; set; }
    [DeserializeAs(Name = "is_main_post_office_box_address")]
    public bool IsMainPostOfficeBoxAddress { get; set; }
    [DeserializeAs(Name = "is_main_street_address")]
    public bool IsMainStreetAddress { get; set; }
    [DeserializeAs(Name = "is_management_address")]
    public bool IsManagementAddress { get; set; }
  }
}
