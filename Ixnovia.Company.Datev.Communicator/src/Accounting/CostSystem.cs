/*
 * Holds one cost system that RestSharp deserializes by DeserializeAs names. Omitted strings stay
 * empty, Number stays 0 and IsActivatedForPostings stays false.
 */
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class CostSystem
  {
    [DeserializeAs(Name = "id")]
    public string Id { get; set; } = "";
    [DeserializeAs(Name = "is_activated_for_postings")]
    public bool IsActivatedForPostings { get; set; }
    [DeserializeAs(Name = "number")]
    public int Number { get; set; }
    [DeserializeAs(Name = "short_name")]
    public string ShortName { get; set; } = "";
    [DeserializeAs(Name = "cost_field")]
    public string CostField { get; set; } = "";
  }
}
