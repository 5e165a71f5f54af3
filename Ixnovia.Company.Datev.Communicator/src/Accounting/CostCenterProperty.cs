/*
 * Pairs a property id with its characteristic id. RestSharp deserializes both from JSON, and each
 * defaults to an empty string.
 */
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class CostCenterProperty
  {
    [DeserializeAs(Name = "id")]
    public string Id { get; set; } = "";
    [DeserializeAs(Name = "characteristic_id")]
    public string CharacteristicId { get; set; } = "";
  }
}
