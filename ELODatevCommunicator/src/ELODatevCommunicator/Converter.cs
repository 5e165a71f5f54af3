/*
 * Holds the application's shared services and its XML-backed dataset, and passes itself to each
 * lazily built helper so they can reach one another through it. Init must run first. It loads the
 * message file, then opens the dataset through xmlDBManager and clears transient data unless
 * HoldData is set, then reads three encrypted lines from the parameter file; each step runs only
 * if the previous one succeeded. DatevCommunicator and WebServices build their clients from
 * settings and credentials on first use and cache them, so later setting changes do not reach an
 * existing client. Save writes the dataset back, Clear empties chosen tables, and Release clears
 * and closes the dataset at shutdown.
 */
using Ixnovia.Application.ELODatevCommunicator.Global;
using Ixnovia.Company.Datev.Communicator;
using Ixnovia.Strings;
using ixnoviaSplashScreen;
using oblaDor;
using oblaDor.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace Ixnovia.Application.ELODatevCommunicator
{
    #region Converter


    /// <summary>
    /// Besides acting as the hub, supplies product name, serial number and versions through
    /// IdekodiSplashScreen. The helpers Protocol, Settings, DatevGeneral, DatevToELO, ELOToDatev,
    /// Licencing, SQLCommunicator and Currencies all receive this instance in their constructor.
    /// </summary>
    internal class Converter : IdekodiSplashScreen
    {
        #region Constants

        /// <summary>
        /// Passed to xmlDBManager together with the CreateDatabase and UpdateDataBase callbacks,
        /// and quoted in the message logged when the update fails.
        /// </summary>
        internal const string REQUIREDDATABASEVERSION = "18.7.1";
        /// <summary>
        /// Dataset and lock file names are resolved by xmlDBManager under the path given to Init.
        /// </summary>
        internal const string DATABASEFILENAME = "ELODatevCommunicator-Database.xml";
        internal const string LOCKFILENAME = "ELODatevCommunicator-DataLock.xml";
        /// <summary>
        /// The message and parameter files are looked up in the AppDomain base directory, not in
        /// the data path.
        /// </summary>
        internal const string MESSAGESFILENAME = "ELODatevCommunicator-Msgs.xml";
        internal const string ELODATEVCOMMUNICATORPARAMFILENAME = "ELODatevCommunicator-Params.DAT";
        internal const string MANUALURL = @"https://manuals.vendor.example/elodatevcommunicator/";


        #endregion

        #region InstanceVariables

        /// <summary>
        /// Filled by ReadParams. They stay empty strings until the parameter file has been read;
        /// after a successful read they hold decrypted text.
        /// </summary>
        private string _imperatorPassword = "";
        private string _ixnoviaWebServiceUser = "";
        private string _ixnoviaWebServicePassword = "";

        #endregion

        #region Variables

        private Settings _settings;
        private Messenger _messenger;
        private xmlDBManager _xmlDBManager;
        private Protocol _protocol;
        private Licencing _licencing;
        private SQLCommunicator _sqlCommunicator;
        private WebServices _webServices;
        private Communicator _datevCommunicator;
        private DatevToELO _datevToELO;
        private ELOToDatev _eloToDatev;
        private DatevGeneral _datevGeneral;
        private Currencies _currencies;
        /// <summary>
        /// Set by InitDataBase as soon as the dataset has loaded, and again by Init on full
        /// success. Save and Release check it so they do not touch tables that never loaded.
        /// </summary>
        private bool _isInitialized;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Only sets the 16-byte key that ReadParams passes to DecryptString. No other state is
        /// created here; the rest comes from Init or from first property access.
        /// </summary>
        internal Converter()
        {
            DecryptKey = new byte[16] {
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0,
                                                  (byte) 0
                                              };
        }

        /// <summary>
        /// Runs messenger, dataset and parameter setup in that order, each only when the previous
        /// step returned true, so a failure leaves the later parts unset. Errors are reported to
        /// the console or the protocol rather than thrown, and the caller sees only false.
        /// ExtendedLog is copied from the settings once here, so changing that setting later has no
        /// effect until Init runs again.
        /// </summary>
        internal bool Init(string dataSetPath)
        {
            bool returnValue = false;

            returnValue = InitMessenger();

            if (returnValue)
            {
                returnValue = InitDataBase(dataSetPath);
            }
            if (returnValue)
            {
                returnValue = ReadParams();
            }

            if (returnValue)
            {
                _isInitialized = true;
            }
            if (returnValue)
            {
                ExtendedLog = this.Settings.SettingsRow.ExtendedLog;
            }

            return returnValue;
        }
        /// <summary>
        /// Creates the typed Database and hands it to xmlDBManager with the data path, file names,
        /// required version and the create and update callbacks, then loads it. Each exception type
        /// is caught and logged with its own protocol message, so failure is reported only through
        /// the false return.
        /// </summary>
        private bool InitDataBase(string dataSetPath)
        {
            bool returnValue = false;

            try
            {
                Database = new Database();
                _xmlDBManager = new xmlDBManager("", "", dataSetPath, Database, DATABASEFILENAME, REQUIREDDATABASEVERSION,
                                                            LOCKFILENAME, CreateDatabase, UpdateDataBase);
                _xmlDBManager.LoadWhenLocked = false;
                _xmlDBManager.EnableProgressForms = false;

                _xmlDBManager.Load();

                // Settings reads the freshly loaded dataset, so this check must come after Load.
                // Passing false leaves SQL tables untouched.
                if (!this.Settings.SettingsRow.HoldData)//Dann alle Bewegungsdaten löschen, wenn der Bearbeiter nicht voher auf den Knopf gedrückt hat, sie zu halten.
                {
                    Clear(ClearLevels.All, false);
                }
                else
                {
                    Protocol.AddLogEntry(ProtocolStatus.StatusOk, "Achtung!!! Datenhaltung ist aktiv!!! Bewegungsdaten werden weder bereinigt, noch gelöscht");
                }

                // Assigned only after a successful load, so DataPath stays null when loading
                // fails.
                DataPath = dataSetPath;
                _isInitialized = true;
                returnValue = true;
            }

            catch (xmlDBManager.DataBaseCanNotLockException exception)
            {
                string locMessage = "Die Anwendungsdatenbank konnte nicht gesperrt werden. Bitte verständigen Sie die ixnovia-Kundenbetreuung" + Environment.NewLine + "Details: ";
                Protocol.AddLogEntry(ProtocolStatus.StatusError, locMessage + exception.Message);
            }
            catch (xmlDBManager.DataBaseCanNotUnlockException exception)
            {
                string locMessage = "Die Anwendungsdatenbank konnte nicht entsperrt werden. Bitte verständigen Sie die ixnovia-Kundenbetreuung" + Environment.NewLine + "Details: ";
                Protocol.AddLogEntry(ProtocolStatus.StatusError, locMessage + exception.Message);
            }
            catch (xmlDBManager.UserAbortedException)
            {
                string locMessage = "Abbruch durch User";
                Protocol.AddLogEntry(ProtocolStatus.StatusError, locMessage);
            }
            catch (xmlDBManager.DataBaseUpdateException)
            {
                string locMessage = "Die Anwendungsdatenbank konnte nicht auf die Version" + REQUIREDDATABASEVERSION + " aktualisiert werden. Bitte verständigen Sie die ixnovia-Kundenbetreuung.";
                Protocol.AddLogEntry(ProtocolStatus.StatusError, locMessage);
            }
            catch (xmlDBManager.DataBaseCreateException)
            {
                string locMessage = "Die Anwendungsdatenbank konnte nicht erzeugt werden. Bitte verständigen Sie die ixnovia-Kundenbetreuung.";
                Protocol.AddLogEntry(ProtocolStatus.StatusError, locMessage);
            }
            catch (Exception exception)
            {
                string locMessage = "Beim Initialisieren der Datenbank ist ein schwerer Fehler aufgetreten. Bitte verständigen Sie die ixnovia-Kundenbetreuung." + Environment.NewLine + " Details:";
                Protocol.AddLogEntry(ProtocolStatus.StatusError, locMessage + exception.Message);
            }


            return returnValue;
        }

        /// <summary>
        /// Reads the first three lines of the parameter file in fixed order: ImperatorPassword,
        /// web-service user, web-service password. Each line is then decrypted with DecryptKey. Any
        /// failure, such as a missing file or a decrypt error, is logged and returns false. Fields
        /// already assigned keep whatever was read or decrypted up to that point.
        /// </summary>
        private bool ReadParams()
        {
            bool returnValue = false;

            StreamReader streamReader = null;
            try
            {
                streamReader = new StreamReader(AppDomain.CurrentDomain.BaseDirectory + '\\' + ELODATEVCOMMUNICATORPARAMFILENAME);
                _imperatorPassword = streamReader.ReadLine();
                _ixnoviaWebServiceUser = streamReader.ReadLine();
                _ixnoviaWebServicePassword = streamReader.ReadLine();

                _imperatorPassword = Stringfunctions.DecryptString(DecryptKey, _imperatorPassword);
                _ixnoviaWebServiceUser = Stringfunctions.DecryptString(DecryptKey, _ixnoviaWebServiceUser);
                _ixnoviaWebServicePassword = Stringfunctions.DecryptString(DecryptKey, _ixnoviaWebServicePassword);

                returnValue = true;
            }
            catch (Exception exception)
            {
                string locMessage = "Fehler beim Einlesen der Parameter-Datei: " + Environment.NewLine + exception.Message;
                Protocol.AddLogEntry(ProtocolStatus.StatusError, locMessage + exception.Message);
            }
            finally
            {
                // Runs whether or not reading succeeded, so the file handle is released on every
                // path.
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader.Dispose();
                    streamReader = null;
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Creates the Messenger only once. A second call finds _messenger set and returns false
        /// without reloading. If the file is missing, _messenger still exists but has nothing
        /// loaded. Failures are written to the console, not to the protocol.
        /// </summary>
        private bool InitMessenger()
        {
            bool returnValue = false;
            if (_messenger == null)
            {
                _messenger = new Messenger();

                string pathAndMessageFile = AppDomain.CurrentDomain.BaseDirectory + '\\' + MESSAGESFILENAME;
                if (!File.Exists(pathAndMessageFile))
                {
                    Console.WriteLine("Fehler. Die Meldungsdatei " + Environment.NewLine + pathAndMessageFile + Environment.NewLine + " existiert nicht.");
                }
                else
                {
                    try
                    {
                        _messenger.LoadMessageFile(pathAndMessageFile);
                        returnValue = true;
                    }
                    catch (Exception exception)
                    {
                        Console.WriteLine("Fehler: Die Meldungsdatei konnte nicht geladen werden. Details:" + Environment.NewLine + exception.Message);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Callback handed to xmlDBManager; builds the structure of the dataset it receives through
        /// DatabaseCreator.
        /// </summary>
        internal void CreateDatabase(DataSet dataSetToFill)
        {
            DatabaseCreator databaseCreator = new DatabaseCreator(dataSetToFill);
            databaseCreator.CreateDataBase();

        }


        internal bool UpdateDataBase(string DatasetFileName, string CurrentDataBaseVersion, string RequiredDataBaseVersion)
        {

            return false;
        }

        #endregion

        #region AccessProperties


        /// <summary>
        /// Created on first access and cached. It is also used by the error paths of InitDataBase
        /// and ReadParams.
        /// </summary>
        internal Protocol Protocol
        {
            get
            {
                if (_protocol == null)
                {
                    _protocol = new Protocol(this);
                }
                return _protocol;
            }
        }

        /// <summary>
        /// Null until Init has called InitMessenger.
        /// </summary>
        internal Messenger Messenger { get { return _messenger; } }


        /// <summary>
        /// Every read of Settings.SettingsRow in Init, Clear, Release and the client properties
        /// goes through this single cached instance.
        /// </summary>
        internal Settings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new Settings(this);
                }
                return _settings;
            }
        }
        /// <summary>
        /// Assigned in InitDataBase and null before it, so any member that touches tables needs
        /// Init first.
        /// </summary>
        internal Database Database { get; private set; }
        internal string DataPath { get; private set; }
        internal byte[] DecryptKey { get; private set; }

        internal DatevGeneral DatevGeneral
        {
            get
            {
                if (_datevGeneral == null)
                {
                    _datevGeneral = new DatevGeneral(this);
                }

                return _datevGeneral;
            }
        }

        internal DatevToELO DatevToELO
        {
            get
            {
                if (_datevToELO == null)
                {
                    _datevToELO = new DatevToELO(this);
                }

                return _datevToELO;
            }
        }
        internal ELOToDatev ELOToDatev
        {
            get
            {
                if (_eloToDatev == null)
                {
                    _eloToDatev = new ELOToDatev(this);
                }
                return _eloToDatev;
            }
        }


        /// <summary>
        /// Built once from the API user, password and base URL in the settings. The proxy from
        /// Settings.GetProxy is applied only when one is returned. A WebServicesTimeout of 0 keeps
        /// the Communicator's own timeout; any other value is passed through unchanged. For
        /// example, 20 gives TimeOut 20 here but 20000 in WebServices.
        /// </summary>
        internal Communicator DatevCommunicator
        {
            get
            {
                if (_datevCommunicator == null)
                {
                    
                    _datevCommunicator = new Communicator(
                                                                                        Settings.SettingsRow.DatevAPIUserName,
                                                                                        Settings.SettingsRow.DatevAPIPassword,
                                                                                        Settings.SettingsRow.DatevAPIBaseURL
                                                                                        );

                    WebProxy proxy = Settings.GetProxy();
                    if (proxy != null)
                    {
                        _datevCommunicator.Proxy = proxy;
                    }
                    _datevCommunicator.IgnoreSSLErrors = false;
                    if (Settings.SettingsRow.WebServicesTimeout != 0)
                    {
                        _datevCommunicator.TimeOut = Settings.SettingsRow.WebServicesTimeout;//Sekunden. 10-30 sollte ausreichen.
                    }
                }
                return _datevCommunicator;
            }
        }

        internal Licencing Licencing
        {
            get
            {
                if (_licencing == null)
                {
                    _licencing = new Licencing(this);
                }
                return _licencing;
            }
        }

        /// <summary>
        /// Builds its own proxy instead of using Settings.GetProxy. A proxy is created only when
        /// ProxyIP is non-empty, and it gets credentials only when the user name or password is
        /// non-empty. The timeout is WebServicesTimeout times 1000, so 30 gives 30000 and 0 stays
        /// 0. The user and password come from ReadParams; if this property is read before that, the
        /// cached client keeps empty credentials.
        /// </summary>
        internal WebServices WebServices
        {
            get
            {
                if (_webServices == null)
                {
                    WebProxy proxy = null;
                    if (Settings.SettingsRow.ProxyIP.Length > 0)
                    {
                        proxy = new WebProxy(Settings.SettingsRow.ProxyIP.Trim(), Settings.SettingsRow.ProxyPort);
                        if (Settings.SettingsRow.ProxyUserName.Length > 0 || Settings.SettingsRow.ProxyPassword.Length > 0)
                        {
                            proxy.Credentials = new NetworkCredential(Settings.SettingsRow.ProxyUserName, Settings.SettingsRow.ProxyPassword);
                        }
                    }

                    _webServices = new WebServices(Licencing.CustomerNo, SerialNo, ProgramVersion.VersionString(), _ixnoviaWebServiceUser,
                                    _ixnoviaWebServicePassword, proxy, Settings.SettingsRow.WebServicesTimeout * 1000);
                }
                return _webServices;
            }
        }

        internal SQLCommunicator SQLCommunicator
        {
            get
            {
                if (_sqlCommunicator == null)
                {
                    _sqlCommunicator = new SQLCommunicator(this);
                }
                return _sqlCommunicator;
            }
        }
        internal Currencies Currencies
        {
            get
            {
                if (_currencies == null)
                {
                    _currencies = new Currencies(this);
                }
                return _currencies;
            }
        }

        /// <summary>
        /// Holds the decrypted value only after ReadParams has succeeded.
        /// </summary>
        internal string ImperatorPassword
        {
            get
            {
                return _imperatorPassword;
            }
        }

        /// <summary>
        /// True once the dataset has loaded, even if ReadParams fails afterwards, because
        /// InitDataBase sets the flag itself.
        /// </summary>
        internal bool Initialized
        {
            get
            {
                return _isInitialized;
            }
        }
        /// <summary>
        /// Set only in Init. SaveConverterDataSet writes nothing while it is false.
        /// </summary>
        internal bool ExtendedLog { get; private set; }

        #region IdekodiSplashScreen implementation

        public string ProductName
        {
            get { return @"ELODatevCommunicator"; }
        }

        /// <summary>
        /// Fixed value, also sent to WebServices together with the customer number and program
        /// version.
        /// </summary>
        public string SerialNo
        {
            get
            {
                return @"020068";
            }
        }

        public ixnoviaVersionInfo ProgramVersion
        {
            get
            {
                return new ixnoviaVersionInfo(Assembly.GetExecutingAssembly().GetName().Version.Major, Assembly.GetExecutingAssembly().GetName().Version.Minor, Assembly.GetExecutingAssembly().GetName().Version.Build);
            }
        }


        /// <summary>
        /// Splits the Version column of the first tabDataBaseVersion row on dots and converts the
        /// first three parts to integers. "18.7.1" gives major 18, minor 7, build 1. An empty
        /// table, fewer than three parts or a non-numeric part throws.
        /// </summary>
        public ixnoviaVersionInfo DataBaseVersion
        {
            get
            {
                var dbVersion = this.Database.tabDataBaseVersion.Rows[0]["Version"].ToString();
                string[] val = { "." };

                var version = dbVersion.Split(val, StringSplitOptions.None);

                return new ixnoviaVersionInfo(Convert.ToInt32(version[0]), Convert.ToInt32(version[1]), Convert.ToInt32(version[2]));

            }
        }
        string IdekodiSplashScreen.LicenceInfo
        {
            get
            {
                return "";
            }
        }

        string IdekodiSplashScreen.ReleaseInfo
        {
            get
            {
                return "";
            }
        }
        #endregion


        #endregion

        #region Methods
        /// <summary>
        /// Builds a throwaway Communicator from the arguments instead of the settings, so it
        /// neither reads nor changes saved settings or the cached DatevCommunicator. No proxy or
        /// timeout is applied to this client.
        /// </summary>
        internal string TestDatevConnection(string DatevAPIBaseURL, string DatevAPIUserName, string DatevAPIUserPassword)
        {
            string retval;

            Communicator datevCommunicator = new Communicator(
                                                                                        DatevAPIUserName,
                                                                                        DatevAPIUserPassword,
                                                                                        DatevAPIBaseURL
                                                                                        );

            retval = datevCommunicator.TestConnection();

            return retval;
        }
        /// <summary>
        /// Does nothing, silently, when the dataset never loaded or the manager is read-only.
        /// </summary>
        internal void Save()
        {
            if (_isInitialized && !_xmlDBManager.IsReadonly)
            {
                _xmlDBManager.Save(false);
            }
        }

        /// <summary>
        /// Clears in-memory transient tables (not SQL tables) unless HoldData is set, then closes
        /// and disposes the manager. When Init failed before the dataset loaded, the clear is
        /// skipped and only an existing manager is closed.
        /// </summary>
        internal void Release()
        {
            if (Initialized && !Settings.SettingsRow.HoldData)
            {
                Clear(ClearLevels.All, false);
            }

            if (_xmlDBManager != null)
            {
                _xmlDBManager.Close();
                _xmlDBManager.Dispose();
            }
        }

        /// <summary>
        /// Empties in-memory tables by level. Protocol clears only tabProtocol, GetTables clears
        /// the master-data tables, SetTables clears only tabBookings, and All clears all of them.
        /// AcceptChanges after each Clear drops the deletions from change tracking. SQL table names
        /// are collected only under GetTables or All, so withSQLTables has no effect for the other
        /// levels. For example, with CreditorsRanges "0", DebtorsRanges "5" and ProvideCostCenters
        /// false, the SQL list is tabDebitors, tabImpersonalAccounts, tabBookingKeys,
        /// tabPaymentConditions and tabDatev_L_L_Codes.
        /// </summary>
        internal void Clear(ClearLevels level, bool withSQLTables)
        {
            //aufgegebene Tabellennamen sammeln.
            List<string> tablesToDelete = new List<string>();

            if (level == ClearLevels.Protocol || level == ClearLevels.All)
            {
                Database.tabProtocol.Clear();
                Database.tabProtocol.AcceptChanges();
            }
            if (level == ClearLevels.GetTables || level == ClearLevels.All)
            {
                Database.tabCreditors.Clear();
                Database.tabCreditors.AcceptChanges();
                #region Es gibt Tabellen, die ebenfalls nicht gelöscht werden dürfen, wenn die Datensätze im Zielsystem unabhängig von denen im Quellsystem mitwachsen dürfen.

                Database.tabAccountsPayableDueDates.Clear();
                Database.tabAccountsPayableDueDates.AcceptChanges();
                // The in-memory table is emptied regardless; only the SQL counterpart depends on
                // the range setting, and "0" keeps its SQL rows.
                if (Settings.SettingsRow.CreditorsRanges != "0")
                {
                    tablesToDelete.Add("tabCreditors");
                    tablesToDelete.Add("tabAccountsPayableDueDates");
                }

                Database.tabDebitors.Clear();
                Database.tabDebitors.AcceptChanges();
                if (Settings.SettingsRow.DebtorsRanges != "0")
                {
                    tablesToDelete.Add("tabDebitors");
                }

                Database.tabImpersonalAccounts.Clear();
                Database.tabImpersonalAccounts.AcceptChanges();
                tablesToDelete.Add("tabImpersonalAccounts");
                Database.tabBookingKeys.Clear();
                Database.tabBookingKeys.AcceptChanges();
                tablesToDelete.Add("tabBookingKeys");

                Database.tabPaymentConditions.Clear();
                Database.tabPaymentConditions.AcceptChanges();
                tablesToDelete.Add("tabPaymentConditions");

                Database.tabCostCenters.Clear();
                Database.tabCostCenters.AcceptChanges();

                if (Settings.SettingsRow.ProvideCostCenters)
                {
                    tablesToDelete.Add("tabCostCenters");
                }
                #endregion


                // This table is only put on the SQL list; no in-memory table is cleared for it
                // here.
                tablesToDelete.Add("tabDatev_L_L_Codes");
            }
            if (level == ClearLevels.SetTables || level == ClearLevels.All)
            {
                Database.tabBookings.Clear();
                Database.tabBookings.AcceptChanges();
            }

            // If the connection cannot be obtained, ApplicationException is thrown before anything
            // is deleted. The connection is closed even when the deletion throws.
            if (withSQLTables && tablesToDelete != null && tablesToDelete.Count > 0)
            {
                SqlConnection mySQLConnection = SQLCommunicator.GetConnection();
                if (mySQLConnection == null)
                {
                    throw new ApplicationException("Verbindung zum SQL-Server zum Löschen der Tabellen konnte nicht hergestellt werden!");
                }
                try
                {
                    mySQLConnection.Open();

                    SQLCommunicator.DeleteSqlTablesContent(tablesToDelete, mySQLConnection);
                }

                catch
                {
                    throw;
                }
                finally
                {
                    mySQLConnection.Close();
                }
            }
        }

        /// <summary>
        /// Writes the whole dataset as XML, without schema, to a fixed file name in
        /// TemporaryExportPath. This happens only when ExtendedLog is on and the path is non-empty
        /// and exists. A missing directory is only logged. An existing file is deleted first, and
        /// write errors are logged and then rethrown to the caller.
        /// </summary>
        internal void SaveConverterDataSet()
        {
            bool doSave = true;
            string exportPath = Settings.SettingsRow.TemporaryExportPath.Trim();
            //Einstellungsspeicherung?
            if (!ExtendedLog)
            {
                doSave = false;
            }
            //gültiger Pfad
            if (doSave && exportPath.Length == 0)
            {
                doSave = false;
            }

            if (doSave && !Directory.Exists(exportPath))
            {
                doSave = false;
                Protocol.AddExtendedLogEntry("Pfad für die Speicherung des Konverterdatasets " + exportPath + Environment.NewLine + " ist ungültig oder existiert nicht mehr!");
            }
            if (doSave)
            {
                const string exportFileName = "ELODatevLogExport.XML";
                string fileName = exportPath + @"\" + exportFileName;
                Protocol.AddExtendedLogEntry("Speicherung des aus Datev eingelesenen Datasets nach " + fileName);
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    Database.WriteXml(fileName, XmlWriteMode.IgnoreSchema);
                    Protocol.AddExtendedLogEntry("Speicherung des aus Datev eingelesenen Datasets nach " + fileName + " erfolgreich abgescglossen!");
                }

                catch
                {
                    Protocol.AddExtendedLogEntry("Speicherung des aus Datev eingelesenen Datasets fehlgeschlagen!");
                    throw;
                }
            }
        }
        #endregion

        #region Enums

        /// <summary>
        /// Clear tests each level by equality, so these are not flags and cannot be combined. All
        /// (0) is the only value that covers the other three.
        /// </summary>
        internal enum ClearLevels
        {
            All = 0,
            Protocol = 1,
            GetTables = 2,
            SetTables = 3
        }

        #endregion
    }

    #endregion

}
