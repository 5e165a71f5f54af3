/*
 * Collects log entries for one run in the in-memory tabProtocol table held by Converter.Database,
 * and stamps every entry with the single transfer timestamp taken when the instance is built.
 * During processing, callers add entries through the AddLogEntry overloads and
 * AddExtendedLogEntry. At the end, WriteErrorLogToSqlServer works out one overall status from the
 * collected entries. It then adds a closing entry, sets the export ID on every row and
 * bulk-uploads the table through Converter.SQLCommunicator. WriteErrorLogToConsole prints the same
 * local table row by row.
 */
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Ixnovia.Application.ELODatevCommunicator
{
    class Protocol
    {
        /// <summary>
        /// The timestamp is taken once here from local time, so all rows written by this instance
        /// share it, and a new instance starts a new timestamp.
        /// </summary>
        internal Protocol(Converter converter)
        {
            this.Converter = converter;
            this.TransferTimeStamp = System.DateTime.Now.ToString("yyyyMMdd HH:mm:ss");
        }

        internal Converter Converter { get; private set;}

        private string TransferTimeStamp { get; set; }


        /// <summary>
        /// Adds a row to the local table only; nothing reaches the server until
        /// WriteErrorLogToSqlServer uploads the table. The status enum is stored as its int value.
        /// </summary>
        internal void AddLogEntry(int sqlTabBookingsID ,string eloGUID, Ixnovia.Application.ELODatevCommunicator.ProtocolStatus protocolStatus, string text)
        {
            Converter.Database.tabProtocol.AddtabProtocolRow(System.Convert.ToInt32(protocolStatus), text,
                                                  sqlTabBookingsID, eloGUID, this.TransferTimeStamp , "");
        }
        internal void AddExtendedLogEntry(string text)
        {
            // When ExtendedLog is off, the entry is discarded. Otherwise it is stored with status
            // NONE, booking ID 0 and an empty GUID.
            if (Converter.ExtendedLog)
            {
                Converter.Database.tabProtocol.AddtabProtocolRow(System.Convert.ToInt32(ProtocolStatus.NONE), text,0, "" , TransferTimeStamp, "");
            }
        }

        /// <summary>
        /// Used for messages not tied to a booking: booking ID 0 and a GUID of one space. On the
        /// console that space is printed as is, because GetProtocolValue replaces only empty
        /// strings.
        /// </summary>
        internal void AddLogEntry(Ixnovia.Application.ELODatevCommunicator.ProtocolStatus protocolStatus, string message)
        {
            this.AddLogEntry(0, " ", protocolStatus, message);
        }

        internal ProtocolStatus WriteErrorLogToSqlServer(string exportID)
        {
            ProtocolStatus newErrorLogStatus = ProtocolStatus.NONE ;

            bool hasErrors = false;
            bool hasK0Bookings = false;

            bool writeProtocolToELO = true; 

            SqlConnection sqlCon = null;

            // With an uninitialized converter or an empty protocol, nothing is uploaded and NONE
            // is returned.
            if (!Converter.Initialized)
            {
                writeProtocolToELO = false;
            }

            if (Converter.Database.tabProtocol.Count == 0)
            {
                writeProtocolToELO = false;
            }
            
            if (writeProtocolToELO)
            {

                hasErrors = (from protocol in Converter.Database.tabProtocol
                             where protocol.Status == System.Convert.ToInt32(ProtocolStatus.StatusError)
                             select protocol).Count() > 0;

                // K0 entries count only when the setting is on. Otherwise hasK0Bookings stays
                // false and the result can only be StatusError or StatusOk.
                if (Converter.Settings.SettingsRow.LogK0Bookings)
                {
                    hasK0Bookings = (from protocol in Converter.Database.tabProtocol
                                     where protocol.Status == System.Convert.ToInt32(ProtocolStatus.StatusOK_KK0)
                                     select protocol).Count() > 0;

                    if (hasErrors)
                    {
                        if (hasK0Bookings)
                        {
                            newErrorLogStatus = ProtocolStatus.StatusError_KK0;
                        }
                    }

                    if (!hasErrors)
                    {
                        if (hasK0Bookings)
                        {
                            newErrorLogStatus = ProtocolStatus.StatusOK_KK0;
                        }
                    }
                }

                // These two checks cover the remaining cases. For example, errors plus K0 entries
                // already gave StatusError_KK0 above, and neither check matches here because
                // hasK0Bookings is true.
                if (hasErrors && !hasK0Bookings)
                {
                    newErrorLogStatus = ProtocolStatus.StatusError;
                }

                if (!hasErrors && !hasK0Bookings)
                {
                    newErrorLogStatus = ProtocolStatus.StatusOk;
                }

                if (exportID == null)
                {
                    exportID = "";
                }

                try
                {
                    // The closing entry is added before the ExportID loop and the upload, so it is
                    // stamped and sent along with the others.
                    this.AddLogEntry(newErrorLogStatus, "Bearbeitung beendet!");

                    foreach (Ixnovia.Application.ELODatevCommunicator.Global.Database.tabProtocolRow protocolRow in Converter.Database.tabProtocol)
                    {
                        protocolRow.ExportID = exportID;
                    }
                
                    sqlCon = Converter.SQLCommunicator.GetConnection();
                    sqlCon.Open();
                    // All columns, key included, are sent. WriteTableToSqlServer reports failure
                    // through its return value and a protocol entry rather than by throwing, and
                    // that return value is ignored here.
                    Converter.SQLCommunicator.WriteTableToSqlServer(Converter.Database.tabProtocol,
                                                                    "tabProtocol",
                                                                    sqlCon,
                                                                    false, null);
                }
                catch (System.Exception )
                {
                    // The exception is rethrown unchanged. The finally block closes the connection
                    // on both paths.
                    throw;
                }
                finally
                {
                    if (sqlCon != null)
                    {
                        sqlCon.Close();
                    }
                }

                // This entry is added after the upload, so it stays only in the local table, where
                // WriteErrorLogToConsole can still show it.
                string message = "Bearbeitung beendet." + System.Environment.NewLine;
                if (exportID.Length == 0)
                {
                    message += " Keine ExportID vorhanden.";
                }
                else
                {
                    message = message + " ExportID=" + exportID;
                }

                this.AddLogEntry(newErrorLogStatus, message);
            }
            return newErrorLogStatus;
        }

        /// <summary>
        /// Prints every local row and returns how many were printed. The exportID argument is
        /// printed for each row, not the row's own ExportID column.
        /// </summary>
        internal int WriteErrorLogToConsole(string exportID)
        {
            int retVal = 0;

            if (Converter.Database.tabProtocol.Count > 0)
            {
                foreach (Ixnovia.Application.ELODatevCommunicator.Global.Database.tabProtocolRow protocolRow in Converter.Database.tabProtocol.Rows)
                {
                    // retVal doubles as the row counter, so the separator appears only between
                    // rows, never before the first.
                    if (retVal > 0) //erste Zeile nicht anhängen!
                    {
                        System.Console.WriteLine("----------------------------------------------------------------------------------");
                    }

                    System.Console.WriteLine("Export-ID          : " +  exportID);
                    System.Console.WriteLine("Typ / Status       : " + this.GetStatusText((ProtocolStatus) protocolRow.Status));
                    System.Console.WriteLine("ELO-GUID           : " + this.GetProtocolValue(protocolRow.ELO_GUID));
                    System.Console.WriteLine("Text               : " + this.GetProtocolValue(protocolRow.Text));
                    System.Console.WriteLine("SQL- tabBookings-ID: " + protocolRow.BookingID.ToString());
                    System.Console.WriteLine("Transfertimestamp  : " + this.GetProtocolValue(protocolRow.TransferTimestamp));
                    retVal = retVal + 1;
                }
            }
            else
            {
                System.Console.WriteLine("Das interne Protokoll enthält keine Einträge");
            }
            return retVal;
        }

        /// <summary>
        /// Maps the five known statuses to German display text. Any other stored int throws
        /// ApplicationException and stops the console output.
        /// </summary>
        private string GetStatusText(ProtocolStatus protocolStatus)
        {
            string retVal = "";
            switch (protocolStatus)
            {
                case ProtocolStatus.NONE:
                    retVal = "Unbekannt";
                    break;
                case ProtocolStatus.StatusError:
                    retVal = "Fehler";
                    break;
                case ProtocolStatus.StatusError_KK0:
                    retVal = "Fehler Konten Klasse 0 wurden bebucht";
                    break;
                case ProtocolStatus.StatusOk:
                    retVal = "OK";
                    break;
                case ProtocolStatus.StatusOK_KK0:
                    retVal = "OK, Konten Klasse 0 wurden bebucht";
                    break;
                default:
                    throw new System.ApplicationException("Unbekannter Protokollstatus!");
            }
            return retVal;
        }

        /// <summary>
        /// An empty value is shown as "-/-".
        /// </summary>
        private string GetProtocolValue(string text)
        {
            string retVal = "-/-";
            if (text.Length > 0)
            {
                retVal = text;
            }

            return retVal;
        }
    }
}
