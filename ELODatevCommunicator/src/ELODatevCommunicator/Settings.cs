/*
 * Holds the converter's settings, builds an optional web proxy from them, and checks their values
 * field by field. The constructor stores the converter, creates one configured validator per
 * checked field and fills a list of fields that pass unchecked. The private Validate(string,
 * string) does the checking for a given column name. The whole-table Validate feeds it every
 * column of tabSettings, and the control overload first finds the column name from a TextBox's
 * Text binding. A result carries a message number from the converter's Messenger, with -1 meaning
 * valid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using oblaDor.Validators;

namespace Ixnovia.Application.ELODatevCommunicator
{
    class Settings
    {
        #region Variables and Constants
        /// <summary>
        /// Column names the private Validate lets through unchecked. Any column name that has
        /// neither a switch case nor an entry here makes that method throw, so a new settings
        /// column needs one or the other.
        /// </summary>
        private List<string> _fieldsNotToValidate;

        /// <summary>
        /// Each validator is created once in InitValidators. On failure, its GeneralMessage is
        /// copied into the result's MessageID.
        /// </summary>
        IntegerValidator _datevConsultNoValidator;
        IntegerValidator _datevMandateNoValidator;
        StringValidator _sqlServerNameValidator;
        StringValidator _sqlServerLoginNameValidator;
        StringValidator _sqlServerPasswordValidator;
        StringValidator _sqlServerDatabaseNameValidator;
        IntegerValidator _proxyPortValidator;
        IntegerValidator _webServicesTimeoutValidator;

        StringValidator _datevConnectAPIBaseUrlValidator;
        StringValidator _datevConnectAPIUserNameValidator;
        StringValidator _datevConnectAPIPasswordValidator;
        IntegerValidator _datevConnectAPIPageSizeValidator;

        IntegerValidator _impersonalAccountValidator;

        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// The converter must be stored before any property is read, because SettingsRow and the
        /// Validate methods reach the settings table through it.
        /// </summary>
        internal Settings(Converter converter)
        {
            this.Converter = converter;
            InitValidators();
            this._fieldsNotToValidate = new List<string>() { "HoldData", "ProxyIP", "ProxyUserName", "ProxyPassword", "ExtendedLog","DIFACompatible", "LogK0Bookings", "ProvideCostCenters", "CostSystemID", "ProvideEZBExchangeRates", "EstablishBookingsInDatev", "TemporaryExportPath" };
        }
        private void InitValidators()
        {
            // Each integer validator gets a lower and an upper bound plus flags for empty and zero
            // input. The first argument is a label string that is not compared with the switch
            // case names.
            _datevConsultNoValidator = new IntegerValidator("DatevBeraterNr") { BasicType = typeof(int), GeneralMessage = 6, EmptyAllowed = false, ZeroAllowed = false, LowerBound = 1001, UpperBound = 99999999 };
            _datevMandateNoValidator = new IntegerValidator("DatevMandantenNr") { BasicType = typeof(int), GeneralMessage = 7, EmptyAllowed = false, ZeroAllowed = false, LowerBound = 1, UpperBound = 999999999 };
            _sqlServerNameValidator = new StringValidator("SQlServerName") { GeneralMessage = 8, MinLength = 1 };
            _sqlServerLoginNameValidator = new StringValidator("SQLServerLoginName") { GeneralMessage = 9, MinLength = 1 };
            _sqlServerPasswordValidator = new StringValidator("SQLServerLoginPassword") { GeneralMessage = 11, MinLength = 1 };
            _sqlServerDatabaseNameValidator = new StringValidator("SQLDataBaseName") { GeneralMessage = 10, MinLength = 1 };
            // ProxyPort is the only integer field that allows zero, with lower bound 0. GetProxy
            // treats a port of 0 as "append no port".
            _proxyPortValidator = new IntegerValidator("ProxyPort") { BasicType = typeof(int), GeneralMessage = 22, EmptyAllowed = false, ZeroAllowed = true, LowerBound = 0, UpperBound = 99999 };
            _webServicesTimeoutValidator = new IntegerValidator("WebservicesTimeout") { BasicType = typeof(int), GeneralMessage = 31, EmptyAllowed = false, ZeroAllowed = false, LowerBound = 15, UpperBound = 1000 };
            _datevConnectAPIBaseUrlValidator = new StringValidator("Datev-API Basis-Url") { GeneralMessage = 26, MinLength = 1 };
            _datevConnectAPIUserNameValidator = new StringValidator("Datev-API UserName") { GeneralMessage = 27, MinLength = 1 };
            _datevConnectAPIPasswordValidator = new StringValidator("Datev-API Passwordname") { GeneralMessage = 28, MinLength = 1 };
            _datevConnectAPIPageSizeValidator = new IntegerValidator("DatevAPIPageSize") { BasicType = typeof(int), GeneralMessage = 40, EmptyAllowed = false, ZeroAllowed = false, LowerBound = 25, UpperBound = 1000 };
            // One validator serves both ImpersonalAccountsLowerBound and
            // ImpersonalAccountsUpperBound. Whether lower is not above upper is checked
            // separately, in the whole-table Validate.
            _impersonalAccountValidator = new IntegerValidator("ImpersonalAccount") { BasicType = typeof(int), GeneralMessage = 36, LowerBound = 1, UpperBound = 99999999, EmptyAllowed = false, ZeroAllowed = false };

        }

        #endregion

        #region Eigenschaften
        internal Converter Converter { get; private set; }
        internal Ixnovia.Application.ELODatevCommunicator.Global.Database.tabSettingsRow SettingsRow
        {
            get
            {
                // This reads the first row of tabSettings on every access. An empty table makes
                // Rows[0] throw, and a row of another type gives null through the as cast.
                return this.Converter.Database.tabSettings.Rows[0] as Ixnovia.Application.ELODatevCommunicator.Global.Database.tabSettingsRow;
            }
        }
        #endregion

        #region Methoden

        #region GetProxy
        /// <summary>
        /// Liefert einen Proxy zurück aus den Einstellungen
        /// </summary>
        internal WebProxy GetProxy()
        {
            // Stays null, and is returned as null, when ProxyIP is null or empty, so callers must
            // handle a missing proxy.
            WebProxy proxy = null;
            if (this.SettingsRow.ProxyIP != null && this.SettingsRow.ProxyIP.Length > 0)
            {
                string proxyAdress = this.SettingsRow.ProxyIP;
                // A port is appended only when it is positive. For example, "proxyhost" with port
                // 8080 becomes "proxyhost:8080", while port 0 leaves "proxyhost" unchanged.
                if (this.SettingsRow.ProxyPort > 0)
                {
                    proxyAdress = proxyAdress + ":" + this.SettingsRow.ProxyPort.ToString();
                }
                string proxyUserName = "";
                string proxyPassword = "";
                if (this.SettingsRow.ProxyUserName != null && this.SettingsRow.ProxyUserName.Length > 0)
                {
                    proxyUserName = this.SettingsRow.ProxyUserName;
                }

                if (this.SettingsRow.ProxyPassword != null && this.SettingsRow.ProxyPassword.Length > 0)
                {
                    proxyPassword = this.SettingsRow.ProxyPassword;
                }

                // Credentials are created only when a user name is present. A password without a
                // user name is dropped, while a user name with an empty password still produces
                // credentials.
                NetworkCredential proxyCredentials = null;
                if (proxyUserName.Length > 0)
                {
                    proxyCredentials = new NetworkCredential(proxyUserName, proxyPassword);
                }

                // The proxy is built from the host string alone, and credentials are attached only
                // if they were created above.
                proxy = new WebProxy(proxyAdress);
                if (proxyCredentials != null)
                {
                    proxy.Credentials = proxyCredentials;
                }
            }
            return proxy;
        }

        #endregion

        #region Validate
        internal ValidateResult Validate()
        {
            // Starts with MessageID -1, so the result reports valid unless a check below changes
            // it.
            ValidateResult res = new ValidateResult() { LogicObject = this };
            // Every column is checked as a string. A DBNull value turns into an empty string
            // through ToString, so unset fields are tested as empty input.
            foreach (DataColumn clmn in this.Converter.Database.tabSettings.Columns)
            {
                // An unknown column makes the private Validate throw ApplicationException, which
                // leaves this loop instead of being reported as a message.
                ValidateResult vRes = this.Validate(clmn.ColumnName, this.Converter.Settings.SettingsRow[clmn.ColumnName].ToString());
                if (vRes.MessageID != -1)
                {
                    // Any failing field sets the combined message 34, and the failing field's own
                    // message number is discarded. Several failures still give one 34.
                    res.MessageID = 34;
                }
            }
            // The bound order is compared only when every field passed, so both bounds have
            // already been checked as numbers. For example, lower 5000 and upper 4000 gives
            // message 37.
            if (res.MessageID == -1 && this.Converter.Settings.SettingsRow.ImpersonalAccountsLowerBound > this.Converter.Settings.SettingsRow.ImpersonalAccountsUpperBound)
            {
                res.MessageID = 37;
            }
            return res;
        }
        /// <summary>
        /// Prüft die Gültigkeit der Einstellungen einer Box, die das Control darstellt 
        /// </summary>
        /// <param name="control">Control, das die Einstellung enthält</param>
        /// <returns>Ergebnis der Prüfung</returns>
        internal ValidateResult Validate(object control, ErrorProvider errorProvider, bool showMsg)
        {
            ValidateResult res = new ValidateResult() { LogicObject = this };
            string value = "";
            string fieldName = "";
            bool gefTyp = false;

            // Passing no control is treated as a caller error and throws before any check.
            if (control == null)
                throw new ArgumentException("Es wurde kein Control angegeben!");

            // This compares exact types, so a control derived from TextBox is not recognised and
            // leads to the "not supported" exception below.
            if (control.GetType() == typeof(TextBox))
            {
                TextBox txBox = control as TextBox;
                value = txBox.Text;

                // liefert alle bindings mit der Eigenschaft Text

                List<String> bindingList = (from Binding b in txBox.DataBindings
                                            where b.PropertyName == "Text"
                                            select b.BindingMemberInfo.BindingField).ToList();

                // The column name is taken only when exactly one binding targets Text. With zero
                // or several such bindings, fieldName stays empty and the exception below is
                // thrown.
                if (bindingList != null && bindingList.Count == 1)
                {
                    fieldName = bindingList[0];
                }

                gefTyp = true;
            }

            if (gefTyp == false)
                throw new ArgumentException("Control wird nicht unterstützt!");

            if (fieldName.Length == 0)
                throw new ApplicationException("Feldname konnte nicht ermittelt werden!");

            // The result from the field check replaces the one created above, so any failure here
            // decides the error provider and the message.
            res = this.Validate(fieldName, value);

            // Fehlerprovider setzen
            Control ctrl = (Control)control;
            if (errorProvider != null)
            {
                // The error is cleared first, so a value that was invalid earlier loses its mark
                // once it passes. The text is set again below only on failure.
                errorProvider.SetError(ctrl, "");
                errorProvider.SetIconAlignment(ctrl, ErrorIconAlignment.MiddleLeft);
                if (res.MessageID >= 0)
                {
                    // The message text comes from the converter's Messenger, indexed by the
                    // message number and filled with the result's parameters.
                    errorProvider.SetError(ctrl, this.Converter.Messenger[res.MessageID].Text(res.MsgParams));
                }
            }

            // The dialog is shown only when asked for and the check failed. It works independently
            // of the error provider, so both can appear.
            if (showMsg == true && res.MessageID >= 0)
            {
                this.Converter.Messenger[res.MessageID].Show(res.MsgParams);
            }

            return res;
        }
        private ValidateResult Validate(string fieldName, string value)
        {
            // prüft die Gültigkeit der übergebenen Einstellung   
            ValidateResult res = new ValidateResult() { LogicObject = this };

            // The switch is on the column name and is case-sensitive. Each case string must match
            // the bound or table column name exactly, or the field falls into default.
            switch (fieldName)
            {

                case "DatevBeraterNr":
                    if (_datevConsultNoValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_datevConsultNoValidator.GeneralMessage;
                    }
                    break;

                case "MandantenNr":
                    if (_datevMandateNoValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_datevMandateNoValidator.GeneralMessage;
                    }
                    break;

                case "SQLServerName":
                    if (_sqlServerNameValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_sqlServerNameValidator.GeneralMessage;
                    }
                    break;

                case "SQLServerLogin":
                    if (_sqlServerLoginNameValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_sqlServerLoginNameValidator.GeneralMessage;
                    }
                    break;

                case "SQLServerPassword":
                    if (_sqlServerPasswordValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_sqlServerPasswordValidator.GeneralMessage;
                    }
                    break;

                case "SQLServerDataBaseName":
                    if (_sqlServerDatabaseNameValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_sqlServerDatabaseNameValidator.GeneralMessage;
                    }
                    break;

                case "ProxyPort":
                    if (_proxyPortValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_proxyPortValidator.GeneralMessage;
                    }
                    break;
                case "WebServicesTimeout":
                    if (_webServicesTimeoutValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_webServicesTimeoutValidator.GeneralMessage;
                    }
                    break;

                case "DatevAPIBaseURL":
                    if (_datevConnectAPIBaseUrlValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_datevConnectAPIBaseUrlValidator.GeneralMessage;
                    }
                    break;

                case "DatevAPIUserName":
                    if (_datevConnectAPIUserNameValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_datevConnectAPIUserNameValidator.GeneralMessage;
                    }
                    break;

                case "DatevAPIPassword":
                    if (_datevConnectAPIPasswordValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_datevConnectAPIPasswordValidator.GeneralMessage;
                    }
                    break;
                case "DatevAPIPageSize":
                    if (_datevConnectAPIPageSizeValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_datevConnectAPIPageSizeValidator.GeneralMessage;
                    }
                    break;
                // Both bound columns go through the same validator, so both report message 36.
                case "ImpersonalAccountsLowerBound":
                case "ImpersonalAccountsUpperBound":
                    if (_impersonalAccountValidator.Validate(value) == false)
                    {
                        res.MessageID = (int)_impersonalAccountValidator.GeneralMessage;
                    }
                    break;

                // A debtor range counts as valid when DetermineNumberRanges parses it without
                // throwing. The parsed result is not kept, and any exception gives message 41.
                case "DebtorsRanges":
                    try
                    {
                        Ixnovia.Strings.Stringfunctions.DetermineNumberRanges(value);
                    }
                    catch
                    {
                        res.MessageID = 41;
                    }
                    break;

                // This is the same parse-or-fail check for creditor ranges, reported as message
                // 42.
                case "CreditorsRanges":
                    try
                    {
                        Ixnovia.Strings.Stringfunctions.DetermineNumberRanges(value);
                    }
                    catch
                    {
                        res.MessageID = 42;
                    }
                    break;

                default:
                    // Fields on the skip list return MessageID -1. Any other name not handled
                    // above is treated as a programming error and throws.
                    if (this._fieldsNotToValidate.Contains(fieldName) == false)
                    {
                        // prüfen, ob das Feld überhaupt implementiert ist
                        throw new ApplicationException("Feld " + fieldName + " ist nicht bekannt!");
                    }
                    break;
            }

            // MessageID stays -1 unless the matching case found a failure.
            return res;
        }
        #endregion
        #endregion
    }
}
