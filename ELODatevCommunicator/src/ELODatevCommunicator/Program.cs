using System;

namespace Ixnovia.Application.ELODatevCommunicator
{
    static class Program
    {
        /// <summary>
        /// Start ohne Argument: Einstellungen. Sonst "DatevToELO Wirtschaftsjahr" oder "ELOToDatev Export-ID Wirtschaftsjahr"
        /// (Aufruf durch ELO); Rückgabe 0 bei Erfolg, sonst 1.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            bool success = false;
            string exportID = args.Length == 3 ? args[1] : "";
            Converter converter = new Converter();
            ValidateResult settingsResult;

            if (!converter.Init(AppDomain.CurrentDomain.BaseDirectory))
            {
                if (converter.Database != null)
                {
                    converter.Protocol.WriteErrorLogToConsole(exportID);
                }
            }
            else if (args.Length == 0)
            {
                System.Windows.Forms.Application.Run(new SettingsForm(converter));
                success = true;
            }
            else if ((settingsResult = converter.Settings.Validate()).MessageID != -1)
            {
                //Übertragung nur mit gültigen Einstellungen
                converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, converter.Messenger[settingsResult.MessageID].Text());
                converter.Protocol.WriteErrorLogToConsole(exportID);
            }
            else
            {
                //Lizenzprüfung vor jeder Übertragung
                string licenceText = converter.Licencing.CheckLicence();
                if (!converter.Licencing.LicenceIsValid)
                {
                    Console.WriteLine(licenceText);
                }
                else
                {
                    try
                    {
                        if (args.Length == 2 && args[0] == "DatevToELO")
                        {
                            success = converter.DatevToELO.TransferDatevToELO(Convert.ToInt32(args[1]));
                        }
                        else if (args.Length == 3 && args[0] == "ELOToDatev")
                        {
                            success = converter.ELOToDatev.TransferELOToDatev(exportID, Convert.ToInt32(args[2]));
                        }
                        else
                        {
                            converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Aufruf: ELODatevCommunicator [DatevToELO Wirtschaftsjahr | ELOToDatev Export-ID Wirtschaftsjahr]");
                        }
                    }
                    catch (Exception exception)
                    {
                        converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Abbruch der Übertragung: " + exception.Message);
                    }

                    try
                    {
                        converter.Protocol.WriteErrorLogToSqlServer(exportID);
                    }
                    catch (Exception exception)
                    {
                        success = false;
                        converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Das Protokoll konnte nicht an ELO übertragen werden: " + exception.Message);
                    }
                    converter.Protocol.WriteErrorLogToConsole(exportID);
                }
            }

            converter.Release();
            return success ? 0 : 1;
        }
    }
}
