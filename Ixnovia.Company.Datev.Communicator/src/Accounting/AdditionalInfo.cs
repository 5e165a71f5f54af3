/*
 * Pairs a type with its content for JSON, with Newtonsoft.Json using the attribute names; both
 * values start as null.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class AdditionalInfo
  {
    [JsonProperty(PropertyName = "additional_information_type")]
    public string AdditionalInformationType { get; set; }
    [JsonProperty(PropertyName = "additional_information_content")]
    public string AdditionalInformationContent { get; set; }
  }
}
