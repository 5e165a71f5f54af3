/*
 * One rate with its validity window, read from JSON through RestSharp. Rate defaults to zero and
 * both dates default to DateTime.MinValue when their keys are absent.
 */
using System;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class CostRate
  {
    [DeserializeAs(Name = "rate")]
    public decimal Rate { get; set; }
    [DeserializeAs(Name = "valid_from")]
    public DateTime ValidFrom { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "valid_to")]
    public DateTime ValidTo { get; set; } = new DateTime(1, 1, 1);
  }
}
