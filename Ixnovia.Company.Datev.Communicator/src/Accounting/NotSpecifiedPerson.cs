/*
 * Carries only a name, read from the JSON key name.
 */
using RestSharp.Deserializers;

namespace Ixnovia.Company.Datev.Communicator.Accounting
{
    public class NotSpecifiedPerson
    {
        [DeserializeAs(Name = "name")] public string Name { get; set; } = "";
    } //class end
}
