/*
 * Holds one id and description pair, internal to the assembly; both strings stay empty until
 * RestSharp fills them.
 */
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  class CostCenterPropertyCharacteristic
  {
    [DeserializeAs(Name = "id")]
    public string Id { get; set; } = "";
    [DeserializeAs(Name = "description")]
    public string Description { get; set; } = "";
  }
}
