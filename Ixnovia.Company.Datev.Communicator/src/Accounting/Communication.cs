/*
 * Holds one communication entry that RestSharp fills by DeserializeAs names. Strings start empty,
 * so omitted fields read as "" instead of null.
 */
using System;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class Communication
  {
    [DeserializeAs(Name = "id")]
    public String Id { get; set; } = "";
    [DeserializeAs(Name = "communication_data_content")]
    public String CommunicationDataContent { get; set; } = "";
    [DeserializeAs(Name = "communication_number_standardized")]
    public String CommunicationNumberStandardized { get; set; } = "";
    [DeserializeAs(Name = "communication_type")]
    public String CommunicationType { get; set; } = "";
    /// <summary>
    /// Unlike the strings here, this stays null when the response omits it, so check it before
    /// reading its flags.
    /// </summary>
    [DeserializeAs(Name = "communication_usage_type")]
    public CommunicationUsageType CommunicationUsageType { get; set; }
    [DeserializeAs(Name = "note")]
    public String Note { get; set; } = "";



  }
}
