/*
 * Describes one batch of accounting records plus its header for JSON. Newtonsoft.Json maps each
 * property to the snake_case name in its attribute. The initializers below supply defaults, so a
 * caller sets only the fields that differ.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
  public class AccountingSequence
  {
    [JsonProperty(PropertyName = "application_information")]
    public string ApplicationInformation { get; set; }
    [JsonProperty(PropertyName = "description")]
    public string Description { get; set; }
    [JsonProperty(PropertyName = "initials")]
    public string Initials { get; set; }
    [JsonProperty(PropertyName = "is_committed")]
    public bool IsCommitted { get; set; }
    /// <summary>
    /// Starts as null, so assign a list before adding records.
    /// </summary>
    [JsonProperty(PropertyName = "accounting_records")]
    public List<AccountingRecord> AccountingRecords { get; set; }
    [JsonProperty(PropertyName = "accounting_reason")]
    public string AccountingReason { get; set; } = "independent_from_accounting_reason";
    [JsonProperty(PropertyName = "date_from")]
    public DateTime DateFrom { get; set; } = new DateTime(1,1,1);
    [JsonProperty(PropertyName = "date_to")]
    public DateTime DateTo { get; set; } = new DateTime(1, 1, 1);
    [JsonProperty(PropertyName = "record_type")]
    public string RecordType { get; set; } = "financial_accounting";


  }
}
