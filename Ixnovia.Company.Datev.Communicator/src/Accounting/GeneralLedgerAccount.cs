/*
 * Holds one general ledger account read from a JSON response by RestSharp, each DeserializeAs
 * attribute mapping a snake_case key onto its property, so a key renamed in the response leaves
 * that property at its default.
 */
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    public class GeneralLedgerAccount
    {
        [DeserializeAs(Name = "account_number")] public int AccountNumber { get; set; }
        [DeserializeAs(Name = "additional_function")] public int AdditionalFunction { get; set; }
        [DeserializeAs(Name = "function_extension")] public int FunctionExtension { get; set; }
        [DeserializeAs(Name = "main_function")] public int MainFunction { get; set; }
        [DeserializeAs(Name = "main_function_number")] public int MainFunctionNumber { get; set; }
        /// <summary>
        /// Strings start empty rather than null, so an absent key yields an empty string, while the
        /// int properties fall back to 0.
        /// </summary>
        [DeserializeAs(Name = "id")] public string Id { get; set; } = "";
        [DeserializeAs(Name = "caption")] public string Caption { get; set; } = "";
        [DeserializeAs(Name = "function_description")] public string FunctionDescription { get; set; } = "";
    } //class end
}
