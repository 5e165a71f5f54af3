/*
 * Holds one accounting client record as RestSharp deserializes it, mapping the JSON fields "name",
 * "number" and "id" onto properties by their DeserializeAs names.
 */
namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    using RestSharp.Deserializers;

    /// <summary>
    /// When a field is absent from the response, Name and Id keep their empty-string defaults
    /// rather than null, and Number stays 0.
    /// </summary>
    public class AccountingClient
    {
        /// <summary>
        ///		der Name des Buchhaltungsmandanten in der DATEV-Rechnungswesen-Buchhaltung
        /// </summary>
        [DeserializeAs(Name = "name")]
        public string Name { get; set; } = "";

        /// <summary>
        ///		die Nummer des Buchhaltungsmandanten in der DATEV-Rechnungswesen-Buchhaltung
        /// </summary>
        [DeserializeAs(Name = "number")]
        public int Number { get; set; }

        /// <summary>
        ///		Eindeutige Kennung des Buchhaltungsmandanten bei Datev
        /// </summary>
        [DeserializeAs(Name = "id")]
        public string Id { get; set; } = "";
    }
}
