using System;
using System.Data;
using System.IO;
using Ixnovia.Application.ELODatevCommunicator;
using Ixnovia.Application.ELODatevCommunicator.Global;

namespace Tests.Common
{
    /// <summary>
    /// Die Anwendungsdatenbank des Programms, wie beim ersten Start angelegt (sonst fragt xmlDBManager per Dialog nach);
    /// nur in den Testbereichen, die das Programm (003) kennen.
    /// </summary>
    internal static class AppDatabase
    {
        /// <summary>Schreibt sie nach folder; mit sqlServer zeigen die SQL-Einstellungen auf den ELO-Stand-in, change ändert weitere.</summary>
        internal static void Write(string folder, EloSqlServer sqlServer = null, Action<Database.tabSettingsRow> change = null)
        {
            Database database = new Database();
            new DatabaseCreator(database).CreateDataBase();
            Database.tabSettingsRow settings = database.tabSettings[0];
            if (sqlServer != null)
            {
                settings.SQLServerName = "127.0.0.1," + sqlServer.Port;
                settings.SQLServerLogin = "elo";
                settings.SQLServerPassword = "geheim";
                settings.SQLServerDataBaseName = "ELO";
            }
            change?.Invoke(settings);
            database.WriteXml(Path.Combine(folder, Converter.DATABASEFILENAME), XmlWriteMode.IgnoreSchema);
        }
    }
}
