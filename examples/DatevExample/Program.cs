using System;
using Ixnovia.Company.Datev.Communicator.Accounting;

namespace DatevExample
{
    /// <summary>
    /// Beispiel: listet die Buchhaltungsmandanten und ihre Wirtschaftsjahre einer DATEV-API.
    /// Aufruf: DatevExample.exe BasisURL Benutzer Passwort
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Aufruf: DatevExample.exe BasisURL Benutzer Passwort  (z.B. http://127.0.0.1:58452/datev/api/)");
                return 2;
            }
            var datev = new Ixnovia.Company.Datev.Communicator.Communicator(args[1], args[2], args[0]);
            try
            {
                foreach (AccountingClient client in datev.AccountingCommunicator.GetAccountingClients())
                {
                    Console.WriteLine("Mandant " + client.Number + " " + client.Name);
                    foreach (FiscalYear fiscalYear in datev.AccountingCommunicator.GetFiscalYears(client.Id))
                    {
                        Console.WriteLine("  Wirtschaftsjahr " + fiscalYear.Begin.ToString("dd.MM.yyyy") + " - " + fiscalYear.End.ToString("dd.MM.yyyy") + " (Sachkontenlänge " + fiscalYear.AccountLength + ")");
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
