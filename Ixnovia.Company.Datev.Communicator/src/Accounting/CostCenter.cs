/*
 * Holds one cost center that RestSharp fills through the DeserializeAs names. Strings start empty
 * and dates start at DateTime.MinValue, so when fields are missing only the two lists can be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class CostCenter
  {
    /// <summary>
    /// Neither list has an initializer, so guard both before iterating over them.
    /// </summary>
    [DeserializeAs(Name = "cost_center_property")]
    public List<CostCenterProperty> CostCenterProperty { get; set; }
    [DeserializeAs(Name = "cost_rates")]
    public List<CostRate> CostRates { get; set; }
    [DeserializeAs(Name = "id")]
    public string Id { get; set; } = "";
    [DeserializeAs(Name = "creation_date")]
    public DateTime CreationDate { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "date_last_modification")]
    public DateTime DateLastModification { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "email")]
    public string Email { get; set; } = "";
    [DeserializeAs(Name = "long_name")]
    public string LongName { get; set; } = "";
    [DeserializeAs(Name = "note")]
    public string Note { get; set; } = "";
    [DeserializeAs(Name = "short_name")]
    public string ShortName { get; set; } = "";
    /// <summary>
    /// new DateTime(1, 1, 1) equals DateTime.MinValue, so an unset postable bound compares equal to
    /// it and can be told apart from a real date.
    /// </summary>
    [DeserializeAs(Name = "postable_from")]
    public DateTime PostableFrom { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "postable_to")]
    public DateTime PostableTo { get; set; } = new DateTime(1, 1, 1);
    [DeserializeAs(Name = "reference_value")]
    public string ReferenceValue { get; set; } = "";
    [DeserializeAs(Name = "responsible")]
    public string Responsible { get; set; } = "";
  }
}
