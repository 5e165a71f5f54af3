/*
 * Looks up DATEV identifiers for a client and its fiscal year through the accounting communicator
 * taken from the Converter, and writes each step to the Converter's protocol. GetClientID maps a
 * client number to an ID string with up to three timed attempts. GetFiscalYear then takes that ID,
 * picks the fiscal year that begins in a given calendar year and checks its consultant number.
 * When extended logging is on, the constructor also routes each API action the communicator
 * reports into the protocol.
 */
using Ixnovia.Company.Datev.Communicator;
using Ixnovia.Company.Datev.Communicator.Accounting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixnovia.Application.ELODatevCommunicator
{
    #region "Class DatevGeneral"

    /// <summary>
    /// Allgemeine Datev-Abfragen (ClientID, Wirtschaftsjahr)
    /// </summary>
    internal class DatevGeneral
    {
        #region "Vars"

        /// <summary>
        /// Captured once in the constructor. The event handler, in contrast, reads the
        /// communicator's AccountingCommunicator property afresh on each call.
        /// </summary>
        private Ixnovia.Company.Datev.Communicator.Accounting.Communicator _accountingCommunicator;

        #endregion "Vars"

        #region "Constructor"

        internal DatevGeneral(Converter converter)
        {
            this.Converter = converter;
            // converter must not be null, because its DatevCommunicator is dereferenced here
            // straight away.
            this._accountingCommunicator = this.Converter.DatevCommunicator.AccountingCommunicator;
            if (converter.ExtendedLog)
            {
                // The handler is attached only if ExtendedLog is set at construction time.
                // Changing the flag later does not attach or detach it for this instance.
                converter.DatevCommunicator.APIAction += APIActionEventHandler;
            }
        }

        #endregion "Constructor"

        #region "Properties"

        /// <summary>
        /// Objecte des Converters
        /// </summary>
        internal ELODatevCommunicator.Converter Converter { get; private set; }

        #endregion "Properties"

        #region "Methods"

        #region "GetClientID"

        /// <summary>
        /// Ermittlung der Datev-ClientID
        /// </summary>
        internal string GetClientID(int clientNo)
        {
            // An empty string means "not found". It serves as the loop's success test and is the
            // value returned on failure.
            string lReturn = "";
            this.Converter.Protocol.AddExtendedLogEntry("Start Ermittlung der Datev-ClientID zu Mandanten-Nr. " + clientNo.ToString());
            // Up to three attempts, each followed by a five-second pause unless it succeeded. A
            // client number that never matches therefore costs three list calls, three error
            // entries and about fifteen seconds in total.
            int maxRep = 3;
            for (int rep = 0; rep < maxRep; rep++)
            {
                try
                {
                    // rep counts from zero, so the log shows attempts 0, 1 and 2 of 3.
                    this.Converter.Protocol.AddExtendedLogEntry("Versuch " + rep.ToString() + " von " + maxRep.ToString());
                    // ermittlung der Client-ID
                    List<AccountingClient> acList = this._accountingCommunicator.GetAccountingClients();
                    if ((acList != null && acList.Count > 0))
                    {
                        List<AccountingClient> acs = acList.Where(c => c.Number == clientNo).ToList();
                        // Exactly one client must carry the number. Zero or several matches leave
                        // lReturn empty and count as a failed attempt.
                        if (acs != null && acs.Count == 1)
                        {
                            lReturn = acs[0].Id;
                        }
                    }
                    if (lReturn != "")
                    {
                        this.Converter.Protocol.AddExtendedLogEntry("Ermittelte Client-ID: " + lReturn);
                        // Leaving here skips the pause, so a successful lookup returns at once.
                        break;
                    }
                    else
                    {
                        this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "ClientID zu Mandanten-Nr. " + clientNo.ToString() + " konnte nicht ermittelt werden!");
                    }
                }
                catch (Exception exp)
                {
                    if (exp != null)
                    {
                        if ((exp.Message != null))
                        {
                            // Rethrows, ending all retries, unless the message contains both
                            // marker strings. Only that case is logged and retried. An exception
                            // with a null message is swallowed without a log entry and also leads
                            // to the next attempt.
                            if (!exp.Message.Contains("REW11019") || !exp.Message.Contains("00000000-0000-0000-0000-000000000000"))
                            {
                                throw;
                            }
                            else
                            {
                                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "ClientID zu Mandanten-Nr. " + clientNo.ToString() + " konnte nicht ermittelt werden!");
                            }
                        }
                    }
                }
                System.Threading.Thread.Sleep(5000);
            }
            this.Converter.Protocol.AddExtendedLogEntry("Ende Ermittlung der Datev-ClientID zu Mandanten-Nr. " + clientNo.ToString());
            // Callers must test for the empty string, since failure is not signalled otherwise.
            return lReturn;
        }

        #endregion "GetClientID"

        #region "FiscalYearID"

        /// <summary>
        /// Ermittlung der Datev-Fiscal-Year-ID
        /// </summary>
        internal FiscalYear GetFiscalYear(int consultantNumber, string clientID, int year)
        {
            FiscalYear fyear = null;
            // A null clientID throws here, before any API call. Unlike GetClientID, there is no
            // retry, and exceptions from the list call propagate.
            this.Converter.Protocol.AddExtendedLogEntry("Start Ermittlung der Datev-Fiscal-YearID zur ClientID " + clientID.ToString());
            // ermittlung der Wirtschaftsjahre
            List<FiscalYear> fyList = this._accountingCommunicator.GetFiscalYears(clientID);
            if ((fyList != null && fyList.Count > 0))
            {
                // Matches on the calendar year of Begin, so a fiscal year that starts mid-year is
                // found under the year it starts in.
                List<FiscalYear> fys = fyList.Where(y => y.Begin.Year == year).ToList();
                // Exactly one fiscal year must match. Several matches are treated like none.
                if (fys != null && fys.Count == 1)
                {
                    fyear = fys[0];
                }
            }
            if ((fyear) != null)
            {
                if (consultantNumber != fyear.ConsultantNumber)
                {
                    this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "Die Berater-Nr. des Wirtschaftsjahres (" + fyear.ConsultantNumber.ToString() + "weicht von der Berater-Nr. der Einstellungen ab (" + consultantNumber.ToString() + ")");
                    // On a consultant-number mismatch, the found year is discarded. The caller
                    // then gets null, just as for a missing year, and only the log entry differs.
                    fyear = null;
                }
                else
                {
                    this.Converter.Protocol.AddExtendedLogEntry(" Ermittelte Datev-Fiscal-YearID: " + fyear.Id);
                }
            }
            else
            {
                this.Converter.Protocol.AddLogEntry(ProtocolStatus.StatusError, "FiscalYearID zu ClientID " + clientID + " für WJ " + year.ToString() + " konnte nicht ermittelt werden.");
            }
            this.Converter.Protocol.AddExtendedLogEntry("Ende Ermittlung der Datev-Fiscal-YearID zur ClientID " + clientID.ToString());
            // Returns null on every failure path, so callers must check before using Id.
            return fyear;
        }

        #endregion "FiscalYearID"

        #region "EventHandler"

        internal void APIActionEventHandler(Object sender, Ixnovia.Company.Datev.Communicator.APIActionEventArgs e)
        {
            // Logs only when an accounting communicator exists and the action text is non-empty,
            // so empty notifications leave no entries.
            if (this.Converter.DatevCommunicator.AccountingCommunicator != null && (e.Action != null && e.Action.Length > 0))
            {
                this.Converter.Protocol.AddExtendedLogEntry("API-Log:" + Environment.NewLine + e.Action);
            }
        }

        #endregion "EventHandler"

        #endregion "Methods"
    }

    #endregion "Class DatevGeneral"
}
