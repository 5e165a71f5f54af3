/*
 * Groups characteristics under an id for RestSharp deserialization; with no access modifier the
 * class is internal to its assembly.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  class CostCenterProperties
  {
    [DeserializeAs(Name = "characteristics")]
    public List<CostCenterPropertyCharacteristic> Characteristics { get; set; }
    [DeserializeAs(Name = "id")]
    public string Id { get; set; } = "";
  }
}
