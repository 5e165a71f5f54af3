// Stand-in für die Laufzeitbibliothek Microsoft.VisualBasic (siehe Interaction.cs):
// My.Computer und My.User, nur mit dem Namen, den oblaDor (xmlDBManager, Sperrdatei) liest.
namespace Microsoft.VisualBasic.Devices
{
    public class Computer
    {
        public string Name
        {
            get { return System.Environment.MachineName; }
        }
    }
}

namespace Microsoft.VisualBasic.ApplicationServices
{
    public class User
    {
        /// <summary>Der Name des angemeldeten Benutzers, wie Windows ihn schreibt: DOMÄNE\Benutzer.</summary>
        public string Name
        {
            get
            {
                string name = System.Threading.Thread.CurrentPrincipal.Identity.Name;
                if (string.IsNullOrEmpty(name))
                {
                    name = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
                }
                return name;
            }
        }
    }
}
