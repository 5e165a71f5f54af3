/*
 * Holds two independent flags of a communication entry, filled by RestSharp through the
 * DeserializeAs names; missing fields leave them false.
 */
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class CommunicationUsageType
  {
    [DeserializeAs(Name = "is_main_communication_usage_type")]
    public bool IsMainCommunicationUsageType { get; set; }
    [DeserializeAs(Name = "is_main_management_phone")]
    public bool IsMainManagementPhone { get; set; }
  }
}
