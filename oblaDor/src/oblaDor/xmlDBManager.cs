using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.VisualBasic;
using Ixnovia.GUI.WinControls;

namespace oblaDor
{
    ///<summary>Liefert den XML-Datenbank-Manager</summary>
    ///<version>20.12.2.0</version>
    ///<changelog>
    ///15.12.2.0
    ///<para>Beim Zugriff auf die Windows-Registrierung kann eine SecurityException ausgelöst werden.
    ///Dies wird in GetDataSetFileNames jetzt abgefangen.</para>
    ///13.12.2.0
    ///<para>Neue Eigenschaft: SkipSaveOnClose -> Ermöglicht das Verhindern eines Speicherns bei Freigabe des Datasets.</para>
    ///5.5.2.0
    ///<para>Neue Eigenschaft UseWriteThrough.</para>
    ///</changelog>
    public class xmlDBManager : IDisposable
    {
        /// <summary>Typ für die Eventhandler der zu ladenden Datasets für die Datenbank.</summary>
        /// <version>2.0.4.0</version>
        public delegate void ExternalDBCreate(System.Data.DataSet DataSetToFill);

        /// <summary>Typ für die Eventhandler um den Status der Datenbank zu aktualisieren</summary>
        /// <version>2.0.4.0</version>
        public delegate bool ExternalDBUpdater(string DatasetFileName, string CurrentDataBaseVersion, string RequiredDataBaseVersion);

        /// <summary>Typ der Eventhandler für DataSetSaveFailed</summary>
        public delegate void DataSetSaveFailedEventHandler(string Message);

        /// <summary>Registrierungszweig für 32-Bit-Anwendungen auf 64-Bit-Systemen</summary>
        private const string WinRegistry6432Node = "Software\\Wow6432Node";

        private const string FileLockItem = "Locked";

        /// <summary>Name des Items in der Windows-Registrierung für die Sperrinformation</summary>
        private const string FileLockInfoItem = "LockInfo";

        /// <summary>Liefert den Namen des aktuellen Rechners</summary>
        private static readonly Microsoft.VisualBasic.Devices.Computer CurrentComputer = new Microsoft.VisualBasic.Devices.Computer();

        /// <summary>Liefert den Namen des aktuellen Windows-Benutzers</summary>
        private static readonly Microsoft.VisualBasic.ApplicationServices.User CurrentUser = new Microsoft.VisualBasic.ApplicationServices.User();

        /// <summary>Die Datei der xml-Datenbank wurde nicht gefunden.</summary>
        /// <version>2.0.1.0</version>
        public class DatabaseFileNotFoundException : System.ApplicationException
        {
            public DatabaseFileNotFoundException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Der Benutzer hat das Laden oder Speichern abgebrochen</summary>
        /// <version>2.0.1.0</version>
        public class UserAbortedException : System.ApplicationException
        {
            public UserAbortedException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Die Sperrinformation der Datenbank konnte nicht gelöscht werden.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseCanNotUnlockException : System.ApplicationException
        {
            public DataBaseCanNotUnlockException(string Message) : base(Message)
            {
            }

            public DataBaseCanNotUnlockException(string Message, System.Exception innerException) : base(Message, innerException)
            {
            }
        }

        /// <summary>Die Ländereinstellungen sind fehlerhaft, sodass die Versionsnummer der Datenbank nicht korrekt ermittelt werden kann.</summary>
        /// <version>2.0.1.0</version>
        public class IllegalCountrySettingsException : System.ApplicationException
        {
            public IllegalCountrySettingsException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Ein ADO-Dataset konnte nicht gesperrt werden.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseCanNotLockException : System.ApplicationException
        {
            public DataBaseCanNotLockException(string Message) : base(Message)
            {
            }

            public DataBaseCanNotLockException(string Message, System.Exception innerException) : base(Message, innerException)
            {
            }
        }

        /// <summary>Ein ADO-Dataset ist bereits von einem anderen Anwender gesperrt.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseIsLockedException : System.ApplicationException
        {
            private string MyComputerName = null;
            private string MyUserName = null;

            public DataBaseIsLockedException(string Message, string ComputerName, string UserName) : base(Message)
            {
                MyComputerName = ComputerName;
                MyUserName = UserName;
            }

            public string ComputerName
            {
                get { return MyComputerName; }
            }

            public string UserName
            {
                get { return MyUserName; }
            }
        }

        /// <summary>Die Versionsnummer des xml-Datasets konnte nicht ermittelt werden.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseVersionNotFoundException : System.ApplicationException
        {
            public DataBaseVersionNotFoundException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Ein xml-Dataset kann nicht aktualisiert werden.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseUpdateException : System.ApplicationException
        {
            public DataBaseUpdateException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Ein xml-Dataset kann nicht erzeugt werden.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseCreateException : System.ApplicationException
        {
            public DataBaseCreateException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Die Datenbank wurde schreibgeschützt geöffnet, sodass Speichern und Löschen
        /// nicht möglich sind.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseIsReadOnlyException : System.ApplicationException
        {
            public DataBaseIsReadOnlyException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Das Zugrundeliegende File der Datenbank wurde bereits gelöscht. Das Dataset kann nicht mehr gespeichert werden.</summary>
        /// <version>2.0.1.0</version>
        public class DataBaseIsDeletedException : System.ApplicationException
        {
            public DataBaseIsDeletedException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Die Anwendung hat keine Rechte, Eintragungen in der Windows-Registrierung zu erzeugen.
        /// Eine mögliche Abhilfe ist die Anwendung als Administrator auszuführen. (Kontextmenü: Ausführen als).</summary>
        /// <version>12.12.2.0</version>
        public class NoRightsToSetDataPathException : System.ApplicationException
        {
            public NoRightsToSetDataPathException(string Message) : base(Message)
            {
            }
        }

        /// <summary>Typ der Struktur für Dateinamen</summary>
        /// <version>14.11.0.0</version>
        private struct DataSetFileNames
        {
            public string DataSetFullFileName;
            public string DataSetFileName;
            public string LockFileName;
        }

        /// <summary>Fehlerausgang, falls das XML-Dataset nicht gespeichert werden konnte.</summary>
        /// <version>2.0.4.0</version>
        public event DataSetSaveFailedEventHandler DataSetSaveFailed;

        /// <summary>Funktionsergebniss für GetLockFileInfo</summary>
        /// <version>12.8.27.0</version>
        private struct FileLockInfoResult
        {
            public string LockedFileName;
            public string ComputerName;
            public string WindowsUserName;
        }

        private int MyProgressFormsMinimumShowTime = 1000;
        private System.Data.XmlReadMode MyXMLReadMode = System.Data.XmlReadMode.IgnoreSchema;
        private string MyDataPath = "";
        private string MyRegistryPath = "";
        private string MyXMLDBIniFileName = "";
        private System.Data.DataSet MyDataSetToFill = null;
        private string MyDataSetName = "";
        private ExternalDBCreate MyCreator = null;
        private ExternalDBUpdater MyUpdater = null;
        private System.Windows.Forms.Form MyFrmAskNewOrReload = null;
        private System.Windows.Forms.Form MyExternalProgressLoadingForm = null;
        private System.Windows.Forms.Form MyExternalProgressSavingForm = null;
        private System.Windows.Forms.Form MyExternalProgressEmergencySavingForm = null;
        private System.Windows.Forms.Form MyCurrentProgressLoadingForm = null;
        private System.Windows.Forms.Form MyCurrentProgressSavingForm = null;
        private string MyRequiredDataBaseVersion = "";
        private DataSetFileNames MyDataSetFileNames;
        private string MyCallingDataSetFileName = "";
        private string MyCallingLockFileName = "";
        private string MyAutoBackupFileName = "";
        private bool MyLoadedSuccessfully = false;
        private bool MyDatabaseCreated = false;
        private bool MyDataBaseUpdated = false;
        private bool MyCreateIfDoesntExist = false;
        private bool MyEnableProgressForms = true;
        private bool MyThrowExceptionWhenLocked = false;
        private bool MyThrowExceptionWhenDataBaseNotFound = false;
        private bool MyLoadWhenLocked = false;
        private bool MyIsReadOnly = false;
        private bool MyIsDeleted = false;
        private bool MyKeepBackupFilesAlive = false;
        private bool MyIgnoreVersionForUpdate = false;
        private bool MyUnlockOtherFilesByUser = false;
        private bool MyDisposedValue = false;

        public xmlDBManager(string RegistryPath, System.Data.DataSet DataSetToFill, string DataSetFileName, string RequiredDataSetVersion, string LockFileName, ExternalDBCreate Creator, ExternalDBUpdater Updater)
            : this(RegistryPath, "", DataSetToFill, DataSetFileName, RequiredDataSetVersion, LockFileName, Creator, Updater)
        {
        }

        public xmlDBManager(string RegistryPath, string XMLDBIniFilePath, System.Data.DataSet DataSetToFill, string DataSetFileName, string RequiredDataSetVersion, string LockFileName, ExternalDBCreate Creator, ExternalDBUpdater Updater)
        {
            SkipSaveOnClose = false;
            MyRegistryPath = RegistryPath;
            MyDataSetToFill = DataSetToFill;
            MyCreator = Creator;
            MyUpdater = Updater;
            MyRequiredDataBaseVersion = RequiredDataSetVersion;
            MyXMLDBIniFileName = XMLDBIniFilePath;
            MyLoadedSuccessfully = false;
            MyDatabaseCreated = false;
            MyEnableProgressForms = true;
            MyCreateIfDoesntExist = false;
            UseZipCompression = false;
            UseWriteThrough = false;
            MyDataSetFileNames = GetDataSetFileNames(DataSetFileName, LockFileName);
            MyDataSetName = DataSetToFill.DataSetName;
            MyCallingDataSetFileName = DataSetFileName;
            MyCallingLockFileName = LockFileName;
        }

        public xmlDBManager(string RegistryPath, string XMLDBIniFilePath, string DataSetPath, System.Data.DataSet DataSetToFill, string DataSetFileName, string RequiredDataSetVersion, string LockFileName, ExternalDBCreate Creator, ExternalDBUpdater Updater)
        {
            SkipSaveOnClose = false;
            MyRegistryPath = RegistryPath;
            MyDataSetToFill = DataSetToFill;
            MyCreator = Creator;
            MyUpdater = Updater;
            MyRequiredDataBaseVersion = RequiredDataSetVersion;
            MyXMLDBIniFileName = XMLDBIniFilePath;
            MyLoadedSuccessfully = false;
            MyDatabaseCreated = false;
            MyEnableProgressForms = true;
            MyCreateIfDoesntExist = false;
            UseZipCompression = false;
            UseWriteThrough = false;
            MyDataPath = DataSetPath;
            MyDataSetFileNames = GetDataSetFileNames(DataSetFileName, LockFileName);
            MyDataSetName = DataSetToFill.DataSetName;
            MyCallingDataSetFileName = DataSetFileName;
            MyCallingLockFileName = LockFileName;
        }

        //Der Datenpfad, falls voreingestellt
        /// <summary>Gibt das aktuelle Datenverzeichnis der XML-Datenbank zurück</summary>
        /// <version>2.0.1.0</version>
        public string DataPath
        {
            get { return MyDataPath; }
        }

        //Das aufrufende Form für den Ladefortschritt
        /// <summary>Setzt das Socket-Formular das zur Anzeige des Ladefortschritts verwendet wird.</summary>
        /// <version>2.0.1.0</version>
        public System.Windows.Forms.Form LoadProgressForm
        {
            get { return MyExternalProgressLoadingForm; }
            set { MyExternalProgressLoadingForm = value; }
        }

        //Das aufrufende Form für den Speicherfortschritt
        /// <summary>Setzt das Socket-Formular das zur Anzeige des Speicherfortschritts verwendet wird.</summary>
        /// <version>2.0.1.0</version>
        public System.Windows.Forms.Form SaveProgressForm
        {
            get { return MyExternalProgressSavingForm; }
            set { MyExternalProgressSavingForm = value; }
        }

        //Das aufrufende Form für den Speicherfortschritt im Notfall
        /// <summary>Setzt das Socket-Formular das zur Anzeige des Notfall-Speicherfortschritts verwendet wird.</summary>
        /// <version>2.0.1.0</version>
        public System.Windows.Forms.Form SaveEmergencyProgressForm
        {
            get { return MyExternalProgressEmergencySavingForm; }
            set { MyExternalProgressEmergencySavingForm = value; }
        }

        //Ob die Standard-Ladeformulare angezeigt werden sollen
        /// <summary>Aktiviert oder deaktiviert die Standardformulare für den Lade- oder Speicherfortschritt.</summary>
        /// <version>2.0.1.0</version>
        public bool EnableProgressForms
        {
            get { return MyEnableProgressForms; }
            set { MyEnableProgressForms = value; }
        }

        //Wie lange der Ladefortschritt mindestens angezeigt werden soll
        /// <summary>Legt die Mindestanzeigezeit (Millisekunden) der Lade- und Speicherfortschritte fest.</summary>
        /// <version>2.0.1.0</version>
        public int MinimumShowTime
        {
            get { return MyProgressFormsMinimumShowTime; }
            set { MyProgressFormsMinimumShowTime = value; }
        }

        //Ob eine Exception geworfen werden soll, falls die Datenbank bereits von einem anderen Benutzer geöffnet ist.
        /// <summary>Setzt oder gibt zurück, ob eine "DataBaseIsLockedException" geworfen werden soll, falls die Datenbank bereits von einem 
        /// anderen Anwender belegt ist oder ob der Anwender gefragt werden soll, ob er die Datenbank dennoch verwenden möchte.</summary>
        /// <version>2.0.1.0</version>
        public bool ThrowExceptionWhenLocked
        {
            get { return MyThrowExceptionWhenLocked; }
            set { MyThrowExceptionWhenLocked = value; }
        }

        //Ob eine Exception geworfen werden soll, falls die Datenbank nicht gefunden wird.
        /// <summary>Setzt oder gibt zurück, ob eine "DatabaseFileNotFoundException" geworfen werden soll, falls die Datenbank nicht gefunden wird.</summary>
        /// <version>2.0.1.0</version>
        public bool ThrowExceptionWhenDataBaseNotFound
        {
            get { return MyThrowExceptionWhenDataBaseNotFound; }
            set { MyThrowExceptionWhenDataBaseNotFound = value; }
        }

        //Ob das Dataset im schreibgeschützten Modus geladen werden soll, falls es bereits von einem anderen Anwender geladen worden ist. Dies unterdrückt auch die Exception bzw.
        //die Frage, ob das Dataset im schreibgeschützten Modus geladen werden soll.
        /// <summary>Setzt oder gibt zurück, ob die Datenbank in schreibgeschütztem Modus geöffnet werden soll, falls sie bereits von einem 
        /// anderen Anwender belegt ist.</summary>
        /// <version>2.0.1.0</version>
        public bool LoadWhenLocked
        {
            get { return MyLoadWhenLocked; }
            set { MyLoadWhenLocked = value; }
        }

        //Ob das Dataset angelegt werden soll falls es nicht existiert.
        /// <summary>Setzt oder gibt zurück, ob die xml-Datenbank automatisch angelegt werden soll, falls sie nicht vorhanden ist.</summary>
        /// <version>2.0.1.0</version>
        public bool CreateIfDoesntExist
        {
            get { return MyCreateIfDoesntExist; }
            set { MyCreateIfDoesntExist = value; }
        }

        //schreibgeschützt
        /// <summary>Gibt an, ob das geladene Dataset im Schreibgeschützten Modus geöffnet wurde.</summary>
        /// <version>2.0.1.0</version>
        public bool IsReadonly
        {
            get { return MyIsReadOnly; }
        }

        //ist gelöscht
        /// <summary>Gibt an, ob die Datenbank gelöscht wurde.</summary>
        /// <version>2.0.1.0</version>
        public bool IsDeleted
        {
            get { return MyIsDeleted; }
        }

        //Ob die Datenbank aktualisiert wurde.
        /// <summary>Gibt an, ob die Datenbank funktionell aktualisiert wurde.</summary>
        /// <version>2.0.1.0</version>
        public bool DataBaseUpdated
        {
            get { return MyDataBaseUpdated; }
        }

        //Ob die Datenbank neu angelegt wurde.
        /// <summary>Gibt an, ob die Datenbank neu angelegt wurde.</summary>
        /// <version>2.0.1.0</version>
        public bool DataBaseCreated
        {
            get { return MyDatabaseCreated; }
        }

        /// <summary>Setzt oder gibt den Lese-Modus der XML-Datei zurück.</summary>
        /// <version>2.0.1.0</version>
        public System.Data.XmlReadMode XMLReadMode
        {
            get { return MyXMLReadMode; }
            set { MyXMLReadMode = value; }
        }

        //die erforderliche Datenbank-Version
        /// <summary>Gibt die erforderliche Versionsnummer der Datenbank aus der Anwendung heraus zurück.</summary>
        /// <version>2.0.1.0</version>
        public string RequiredDataSetVersion
        {
            get { return MyRequiredDataBaseVersion; }
        }

        /// <summary>Legt fest, ob Sicherungsdateien der XML-Datenbank erhalten bleiben sollen.</summary>
        /// <version>2.0.1.0</version>
        public bool KeepBackupFilesAlive
        {
            get { return MyKeepBackupFilesAlive; }
            set { MyKeepBackupFilesAlive = value; }
        }

        //Der Datenpfad, wenn er nicht voreingestellt wird
        //einer der beiden Werte muss gesetzt sein.
        /// <summary>Gibt den Registrypfad zurück.</summary>
        /// <version>2.0.4.0</version>
        internal string RegistryPath
        {
            get { return MyRegistryPath; }
        }

        //Legt fest, ob die Datenbankversion ignoriert werden soll und die Datenbank auf den aktuellen Stand gebracht wird.
        /// <summary>Legt fest, ob die Datenbankversion ignoriert werden soll und die Datenbank auf den aktuellen Stand gebracht wird.</summary>
        /// <version>2.0.4.0</version>
        public bool IgnoreVersionForUpdate
        {
            get { return MyIgnoreVersionForUpdate; }
            set { MyIgnoreVersionForUpdate = value; }
        }

        /// <summary>Sicherungsdateiname z.B. \\pfad\\backup.xml. Ist dieser nicht angegeben sichert er nicht</summary>
        /// <value>[string]</value>
        /// <returns>[string]</returns>
        public string AutoBackupFileName
        {
            get { return MyAutoBackupFileName; }
            set { MyAutoBackupFileName = value; }
        }

        //Entsperrt alle File (Locks) von Anwendern, die mit demselben Windows-Benutzernamen die Anwendung schon gestartet haben.
        /// <summary>Entsperrt alle Sperr-Einträge des gleichen Windows-Benutzers für andere Dateien.</summary>
        /// <version>2.0.4.0</version>
        public bool UnlockOtherFilesUsedByTheSameUser
        {
            get { return MyUnlockOtherFilesByUser; }
            set { MyUnlockOtherFilesByUser = value; }
        }

        //Wenn dies auf true gesetzt ist wird vor XML Laden geprüft, ob auf der Platte eine zip-Datei mit dem gleichen Namen wie das XML-File existiert
        /// <summary>Gibt an oder legt fest ob die XML-Datei ungezippt bzw. gezippt mit deflation (ähnliches wie in gZIP) gespeichert/geladen wird. 
        /// Dies muss beim Laden separat angegeben werden und wird NICHT automatisch als Eigenschaft mit abgelegt. 
        /// Dies hängt davon ob wie Abwärtskompatibel die Anwendung sein soll. Der Zugriff auf ältere Datenbank mit einem sehr viel neueren Programmstand 
        /// solle möglich sein. Auf z.B. aktualisierte Installationen der Mehrbenutzerfähigkeit.</summary>
        /// <value>[boolean]</value>
        /// <returns>[bool]</returns>
        public bool UseZipCompression
        {
            get { return _UseZipCompression; }
            set { _UseZipCompression = value; }
        }

        /// <summary>Die Schreiboperation gibt den Controller erst wieder frei, wenn die Daten auf den Magnetdatenträger geschrieben sind. [true|false]</summary>
        /// <value>[boolean]</value>
        /// <returns>[bool]</returns>
        public bool UseWriteThrough
        {
            get { return _UseWriteThrough; }
            set { _UseWriteThrough = value; }
        }

        public bool SkipSaveOnClose
        {
            get { return _SkipSaveOnClose; }
            set { _SkipSaveOnClose = value; }
        }

        /// <summary>Ermittelt den Datenpfad und bildet daraus die vollständigen Dateinamen.</summary>
        private DataSetFileNames GetDataSetFileNames(string DataSetFileName, string LockFileName)
        {
            DataSetFileNames result = default(DataSetFileNames);
            result.DataSetFullFileName = "";
            result.DataSetFileName = "";
            result.LockFileName = "";
            Files.SplitFileNameResult splitResult;
            try
            {
                if (MyRegistryPath.Length > 0)
                {
                    GetRegistryDataPath();
                }
                if (MyXMLDBIniFileName.Length > 0)
                {
                    GetXMLDBINIFileDataPath();
                }
                if (MyDataPath.Length > 0)
                {
                    GetDataPathFileDataPath();
                }
            }
            catch (System.Security.SecurityException)
            {
                throw new NoRightsToSetDataPathException("Zugriff auf die Windows-System-Registrierung wurde verweigert.");
            }
            catch (UserAbortedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Fehler in GetDataSetFileNames: " + MyRegistryPath + " " + MyDataPath + "\r\n" + ex.StackTrace);
            }
            splitResult = Files.SplitFileName(DataSetFileName);
            if (splitResult.Path.Length > 0)
            {
                throw new ApplicationException("Angabe eines Pfades in DataSetFileName ist nicht zulässig!");
            }
            result.DataSetFullFileName = MyDataPath + "\\" + splitResult.FileName + "." + splitResult.Extension;
            result.DataSetFileName = splitResult.FileName + "." + splitResult.Extension;
            splitResult = Files.SplitFileName(LockFileName);
            if (splitResult.Path.Length > 0)
            {
                throw new ApplicationException("Angabe eines Pfades in DataSetLockFileName ist nicht zulässig!");
            }
            result.LockFileName = MyDataPath + "\\" + splitResult.FileName + "." + splitResult.Extension;
            return result;
        }

        /// <summary>Sperrt die Datenbank für den aktuellen Anwender oder öffnet sie schreibgeschützt.</summary>
        private void LockFile(bool UpdateRequired)
        {
            bool checkRequired = true;
            bool lockedBySameUser = false;
            bool isLocked = false;
            bool writeLock = false;
            FileLockInfoResult lockInfo = default(FileLockInfoResult);
            MyIsReadOnly = true;
            if (!File.Exists(MyDataSetFileNames.DataSetFullFileName))
            {
                UnlockAll();
                MyIsReadOnly = false;
                checkRequired = false;
            }
            if (checkRequired)
            {
                lockInfo = GetFileLockInfo();
                if (lockInfo.LockedFileName.Length > 0)
                {
                    isLocked = true;
                    if (lockInfo.ComputerName == CurrentComputer.Name && lockInfo.WindowsUserName == CurrentUser.Name)
                    {
                        lockedBySameUser = true;
                    }
                }
            }
            if (checkRequired && !isLocked)
            {
                MyIsReadOnly = false;
                writeLock = true;
                checkRequired = false;
            }
            if (checkRequired && lockedBySameUser && isLocked)
            {
                MyIsReadOnly = false;
                writeLock = false;
                checkRequired = false;
            }
            if (checkRequired)
            {
                string message = "";
                string lockingComputer = "";
                string lockingUser = "";
                if (isLocked)
                {
                    message = "Die Datenbank der Anwendung ist derzeit gesperrt. \r\nFalls kein anderer Anwender mit der Anwendung arbeitet, kann die Datenbank \r\nentsperrt werden. \r\nBitte beachten Sie, dass bei gleichzeitiger Benutzung durch mehrere \r\nAnwender schwere Fehler und Datenverluste entstehen können. \r\nMöchten Sie die Datenbank trotzdem verwenden?";
                    if (!lockedBySameUser)
                    {
                        lockingComputer = lockInfo.ComputerName;
                        lockingUser = lockInfo.WindowsUserName;
                        message = "Die Datenbank wird derzeit von Rechner " + lockingComputer + ", Benutzer " + lockingUser + " verwendet\r\nund kann nicht verwendet werden.\r\nBitte beachten Sie, dass bei gleichzeitiger Benutzung durch mehrere \r\nAnwender schwere Fehler und Datenverluste entstehen können. \r\nMöchten Sie die Datenbank trotzdem verwenden?";
                    }
                    if (ThrowExceptionWhenLocked)
                    {
                        throw new DataBaseIsLockedException(message, lockingComputer, lockingUser);
                    }
                    if (MyLoadWhenLocked && !UpdateRequired)
                    {
                        MyIsReadOnly = true;
                        writeLock = false;
                        checkRequired = false;
                    }
                    if ((!ThrowExceptionWhenLocked && !MyLoadWhenLocked) || UpdateRequired)
                    {
                        if (Interaction.MsgBox(message, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.DefaultButton2, "Frage") == MsgBoxResult.Yes)
                        {
                            MyIsReadOnly = false;
                            writeLock = true;
                            checkRequired = false;
                        }
                        else
                        {
                            CloseLoadProgressForm();
                            throw new UserAbortedException("Abbruch Benutzer: Laden gesperrte Datenbank.");
                        }
                    }
                }
            }
            if (checkRequired)
            {
                throw new ApplicationException("LockFile -> unbekannte Sperrkonstellation");
            }
            if (MyUnlockOtherFilesByUser)
            {
                UnlockUsersSubFiles();
            }
            if (writeLock)
            {
                try
                {
                    MyIsReadOnly = false;
                    Unlock();
                    WriteFileLockInfo();
                }
                catch (Exception ex)
                {
                    throw new DataBaseCanNotLockException("Datenbank konnte nicht gesperrt werden.\r\n" + ex.Message, ex);
                }
            }
        }

        /// <summary>Lädt die XML-Datenbank, legt sie bei Bedarf an und aktualisiert sie.</summary>
        public void Load()
        {
            bool updated = false;
            MyDatabaseCreated = false;
            MyDataBaseUpdated = false;
            bool fileExists = false;
            bool updateRequired = false;
            bool create = false;
            bool reload = false;
            bool cancel = false;
            string currentVersion = "";
            System.Data.DataTable versionTable;
            if (UseZipCompression)
            {
                string zipFileName = GetZipFileName(MyDataSetFileNames.DataSetFullFileName);
                if (File.Exists(zipFileName))
                {
                    MyDataSetFileNames.DataSetFullFileName = zipFileName;
                }
            }
            if (File.Exists(MyDataSetFileNames.DataSetFullFileName))
            {
                fileExists = true;
            }
            if (fileExists)
            {
                ShowLoadProgressForm();
                if (MyUpdater != null && !IsReadonly)
                {
                    currentVersion = GetVersion(MyDataSetFileNames.DataSetFullFileName);
                    if (currentVersion == "" && !IgnoreVersionForUpdate)
                    {
                        CloseLoadProgressForm();
                        throw new DataBaseVersionNotFoundException("Version des Datasets konnte nicht ermittelt werden");
                    }
                    if (currentVersion != MyRequiredDataBaseVersion)
                    {
                        updateRequired = true;
                    }
                    if (IgnoreVersionForUpdate)
                    {
                        updateRequired = true;
                    }
                }
            }
            if (!fileExists)
            {
                if (MyThrowExceptionWhenDataBaseNotFound)
                {
                    throw new DatabaseFileNotFoundException(MyDataSetFileNames.DataSetFullFileName);
                }
                if (MyCreateIfDoesntExist)
                {
                    create = true;
                }
                if (!create)
                {
                    MyFrmAskNewOrReload = new Ixnovia.GUI.WinControls.AskNewOrReloadForm.AskNewOrReloadForm("Im Verzeichnis\r\n\r\n" + MyDataPath + "\r\n\r\n befindet sich keine Anwendungsdatenbank.\r\nBitte klicken Sie auf eine der Schaltflächen um fortzufahren.");
                    MyFrmAskNewOrReload.ShowDialog();
                    if (MyFrmAskNewOrReload.DialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        create = true;
                    }
                    if (MyFrmAskNewOrReload.DialogResult == System.Windows.Forms.DialogResult.No)
                    {
                        reload = true;
                    }
                    if (MyFrmAskNewOrReload.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                    {
                        cancel = true;
                    }
                    MyFrmAskNewOrReload.Dispose();
                }
                if (create)
                {
                    if (MyCreator != null)
                    {
                        ShowLoadProgressForm();
                        try
                        {
                            MyCreator(MyDataSetToFill);
                            MyDatabaseCreated = true;
                            Save(false);
                        }
                        catch (Exception ex)
                        {
                            CloseLoadProgressForm();
                            throw new DataBaseCreateException(ex.Message + "\r\n" + ex.StackTrace);
                        }
                        CloseLoadProgressForm();
                    }
                    else
                    {
                        CloseLoadProgressForm();
                        throw new DataBaseCreateException("Datenbank kann nicht erzeugt werden, Creator wurde nicht übergeben!");
                    }
                }
                if (reload)
                {
                    System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                    folderDialog.ShowNewFolderButton = true;
                    if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        try
                        {
                            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MyRegistryPath, true).SetValue("DataPath", folderDialog.SelectedPath.Trim());
                        }
                        catch (Exception ex)
                        {
                            if (ex is System.Security.SecurityException)
                            {
                                throw new NoRightsToSetDataPathException("Zugriff auf die Windows-System-Registrierung wurde verweigert.");
                            }
                            throw;
                        }
                        MyDataSetFileNames = GetDataSetFileNames(MyCallingDataSetFileName, MyCallingLockFileName);
                        Load();
                    }
                    else
                    {
                        throw new UserAbortedException("Abbruch durch Benutzer beim Laden der Datenbank.");
                    }
                    folderDialog.Dispose();
                }
                if (cancel)
                {
                    throw new UserAbortedException("Abbruch durch Benutzer beim Laden der Datenbank.");
                }
            }
            LockFile(updateRequired);
            if (updateRequired)
            {
                try
                {
                    updated = MyUpdater(MyDataSetFileNames.DataSetFullFileName, currentVersion, MyRequiredDataBaseVersion);
                    MyDataBaseUpdated = updated;
                    currentVersion = GetVersion(MyDataSetFileNames.DataSetFullFileName);
                    if (currentVersion != MyRequiredDataBaseVersion)
                    {
                        throw new ApplicationException("Das Update von der Version " + currentVersion + "auf die Version " + MyRequiredDataBaseVersion + " war nicht erfolgreich.");
                    }
                }
                catch (Exception ex)
                {
                    CloseLoadProgressForm();
                    if (ex is UserAbortedException)
                    {
                        throw;
                    }
                    throw new DataBaseUpdateException(ex.Message + "\r\n" + ex.StackTrace);
                }
            }
            versionTable = GetVersionTable();
            if (versionTable != null && versionTable.Rows.Count == 0)
            {
                try
                {
                    foreach (System.Data.DataTable table in MyDataSetToFill.Tables)
                    {
                        table.BeginLoadData();
                    }
                    using (FileStream fileStream = new FileStream(MyDataSetFileNames.DataSetFullFileName, FileMode.Open))
                    {
                        if (UseZipCompression && MyDataSetFileNames.DataSetFullFileName.ToLower().EndsWith(".zip"))
                        {
                            using (Stream unzipStream = ZipUnzip.CreateUnzipInputStream(fileStream, false))
                            {
                                MyDataSetToFill.ReadXml(unzipStream);
                            }
                        }
                        else
                        {
                            MyDataSetToFill.ReadXml(fileStream);
                        }
                    }
                    foreach (System.Data.DataTable table in MyDataSetToFill.Tables)
                    {
                        MyDataSetToFill.EnforceConstraints = true;
                        table.EndLoadData();
                    }
                    MyDataSetToFill.EnforceConstraints = true;
                }
                catch (Exception ex)
                {
                    CloseLoadProgressForm();
                    throw new ApplicationException("Fehler beim Laden der Datenbank.\r\n" + ex.Message);
                }
                if (MyDataSetToFill != null)
                {
                    MyDataSetToFill.AcceptChanges();
                }
                AutoBackUp();
            }
            CloseLoadProgressForm();
            MyLoadedSuccessfully = true;
        }

        /// <summary>Ersetzt die Endung .xml durch .zip</summary>
        private string GetZipFileName(string filename)
        {
            if (filename.ToLower().EndsWith(".xml"))
            {
                filename = filename.Substring(0, filename.Length - 4) + ".zip";
            }
            return filename;
        }

        /// <summary>Ermittelt die Versionsnummer aus der Tabelle tabDataBaseVersion der XML-Datei.</summary>
        public string GetVersion(string DatasetFileName)
        {
            string version = "";
            Encoding encoding = Encoding.GetEncoding(1252);
            StreamReader reader = null;
            FileStream fileStream = null;
            Stream unzipStream = null;
            try
            {
                if (UseZipCompression && DatasetFileName.ToLower().EndsWith(".zip"))
                {
                    fileStream = new FileStream(DatasetFileName, FileMode.Open);
                    unzipStream = ZipUnzip.CreateUnzipInputStream(fileStream, false);
                    reader = new StreamReader(unzipStream);
                }
                else
                {
                    reader = new StreamReader(DatasetFileName, encoding);
                }
                while (!reader.EndOfStream)
                {
                    if (reader.ReadLine().ToLower().Trim().Contains("<tabdatabaseversion>"))
                    {
                        string line = reader.ReadLine();
                        line = line.Trim();
                        line = line.Replace("<Version>", "");
                        line = line.Replace("</Version>", "");
                        line = line.Trim();
                        decimal number;
                        if (decimal.TryParse(line.Replace("V", ""), out number))
                        {
                            version = line;
                            break;
                        }
                        throw new IllegalCountrySettingsException("Die Version des DataSets konnte nicht ermittelt werden.\r\nBitte prüfen Sie, ob Ihre Ländereinstellungen auf 'deutsche Zahlen- und Datumsformate' eingestellt sind.");
                    }
                }
                if (unzipStream != null)
                {
                    unzipStream.Close();
                    unzipStream.Dispose();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
                reader.Close();
                reader.Dispose();
            }
            catch (Exception)
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                throw;
            }
            return version;
        }

        /// <summary>Liefert die Tabelle tabDataBaseVersion des Datasets</summary>
        private System.Data.DataTable GetVersionTable()
        {
            System.Data.DataTable versionTable = null;
            if (MyDataSetToFill != null)
            {
                foreach (System.Data.DataTable table in MyDataSetToFill.Tables)
                {
                    if (table.TableName.ToLower().Trim() == "tabdatabaseversion")
                    {
                        versionTable = table;
                        break;
                    }
                }
            }
            return versionTable;
        }

        /// <summary>Ermittelt den Datenpfad des aktuellen Benutzers aus der XML-DB-Ini-Datei.</summary>
        private void GetXMLDBINIFileDataPath()
        {
            StreamReader reader = null;
            string currentUserName = GetUserName(CurrentUser.Name).ToUpper();
            try
            {
                if (MyXMLDBIniFileName.Length == 0 || !File.Exists(MyXMLDBIniFileName))
                {
                    throw new ApplicationException("Die XML-DB-Ini-Datei \r\n" + MyXMLDBIniFileName + "\r\nexistiert nicht!");
                }
                reader = new StreamReader(MyXMLDBIniFileName, Encoding.GetEncoding(1252));
                while (!reader.EndOfStream)
                {
                    string[] parts = reader.ReadLine().Split(new string[] { ";" }, StringSplitOptions.None);
                    if (parts != null && parts.Length == 2)
                    {
                        string userName = GetUserName(parts[0]).ToUpper();
                        string dataPath = parts[1].Trim();
                        if (userName == currentUserName)
                        {
                            if (!Directory.Exists(dataPath))
                            {
                                throw new ApplicationException("Der für den Benutzer " + currentUserName + " in der XML-DB-INI-Datei hinterlegte Datenpfad \r\n" + dataPath + "\r\nist ungültig oder existiert nicht mehr!");
                            }
                            MyDataPath = dataPath;
                            break;
                        }
                    }
                }
                reader.Close();
                reader.Dispose();
            }
            catch (Exception)
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                throw;
            }
            if (MyDataPath == "")
            {
                throw new ApplicationException("Für den Benutzer " + currentUserName + " wurde in der XML-DB-INI-Datei kein Datenpfad angegeben");
            }
        }

        /// <summary>Ermittelt den Datenpfad aus der Windows-Registrierung und lässt ihn bei Bedarf neu festlegen.</summary>
        private void GetRegistryDataPath()
        {
            bool pathInvalid = false;
            bool registryRead = false;
            string registryDataPath = "";
            bool userAsked = false;
            Microsoft.Win32.RegistryKey key = null;
            MyDataPath = "";
            bool repeat = true;
            while (repeat)
            {
                repeat = false;
                if (!registryRead)
                {
                    registryRead = true;
                    try
                    {
                        bool keyFound = true;
                        key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MyRegistryPath, false);
                        if (key == null)
                        {
                            keyFound = false;
                        }
                        if (!keyFound)
                        {
                            string wowRegistryPath = MyRegistryPath.Replace("Software", WinRegistry6432Node);
                            if (wowRegistryPath == MyRegistryPath)
                            {
                                wowRegistryPath = MyRegistryPath.Replace("SOFTWARE", WinRegistry6432Node);
                            }
                            if (wowRegistryPath == MyRegistryPath)
                            {
                                throw new ApplicationException("Registrierungspfad für Wow6432Node konnte nicht erzeugt werden!");
                            }
                            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(wowRegistryPath, false);
                            if (key == null)
                            {
                                throw new ApplicationException("Registrierungseintrag nicht gefunden.\r\nDie Anwendung wurde nicht ordnungsgemäß installiert.\r\nWiederholen Sie die Installation.");
                            }
                            MyRegistryPath = wowRegistryPath;
                        }
                        registryDataPath = key.GetValue("DataPath", "").ToString();
                        if (registryDataPath == "")
                        {
                            pathInvalid = true;
                        }
                        else if (!Directory.Exists(registryDataPath))
                        {
                            pathInvalid = true;
                        }
                        else
                        {
                            MyDataPath = registryDataPath;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException("Unerwarteter Ausnahmefehler beim Zugriff auf die Windows-Registrierung.\r\nBitte verständen Sie den Support.\r\nDetails:\r\n" + ex.Message);
                    }
                }
                if (pathInvalid)
                {
                    MsgBoxResult answer = MsgBoxResult.Ok;
                    if (!userAsked)
                    {
                        userAsked = true;
                        if (registryDataPath.Length > 0)
                        {
                            answer = Interaction.MsgBox("Der Datenpfad \r\n" + registryDataPath + "\r\n ist nicht mehr gültig.\r\nMöchten Sie einen neuen Datenpfad festlegen?", MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Datenpfad festlegen");
                        }
                        else
                        {
                            answer = Interaction.MsgBox("Der Datenpfad für die Anwendungsdaten wurde noch nicht festgelegt.\r\n\r\nMöchten Sie einen Datenpfad festlegen?", MsgBoxStyle.OkCancel | MsgBoxStyle.Critical | MsgBoxStyle.Question, "Datenpfad festlegen");
                        }
                    }
                    if (answer == MsgBoxResult.Ok)
                    {
                        bool useUncPath = false;
                        string newDataPath = "";
                        if (Interaction.MsgBox("Möchten Sie einen UNC-Pfad angeben?", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "Typ des Pfads auswählen") == MsgBoxResult.Yes)
                        {
                            useUncPath = true;
                        }
                        if (useUncPath)
                        {
                            newDataPath = Interaction.InputBox("UNC-Pfad:", "", "", -1, -1);
                        }
                        if (!useUncPath)
                        {
                            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                            folderDialog.ShowNewFolderButton = true;
                            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                newDataPath = folderDialog.SelectedPath;
                            }
                            folderDialog.Dispose();
                        }
                        if (newDataPath.Trim().Length > 0 && !Directory.Exists(newDataPath))
                        {
                            newDataPath = "";
                        }
                        if (newDataPath.Trim().Length > 0)
                        {
                            if (key != null)
                            {
                                key.Close();
                                key = null;
                            }
                            key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MyRegistryPath, true);
                            key.SetValue("DataPath", newDataPath.Trim());
                            MyDataPath = newDataPath;
                            repeat = false;
                        }
                        else
                        {
                            answer = Interaction.MsgBox("Sie haben keinen gültigen Datenpfad ausgewählt.\r\nMöchten Sie den Vorgang wiederholen?", MsgBoxStyle.OkCancel | MsgBoxStyle.Question, "Frage");
                            if (answer == MsgBoxResult.Ok)
                            {
                                repeat = true;
                            }
                            else
                            {
                                MyDataPath = "";
                                throw new UserAbortedException("");
                            }
                        }
                    }
                    else
                    {
                        throw new UserAbortedException("");
                    }
                }
            }
        }

        private void GetDataPathFileDataPath()
        {
        }

        /// <summary>Liefert den Benutzernamen ohne Domäne</summary>
        private string GetUserName(string WindowsUserName)
        {
            string userName = "";
            WindowsUserName = WindowsUserName.Trim();
            for (int index = WindowsUserName.Length - 1; index >= 0; index--)
            {
                string character = WindowsUserName.Substring(index, 1);
                if (character != "\\")
                {
                    userName = character + userName;
                }
                else
                {
                    userName = userName.Trim();
                    break;
                }
            }
            return userName;
        }

        /// <summary>Kopiert die Datenbankdatei in die Sicherungsdatei, falls AutoBackupFileName gesetzt ist.</summary>
        public void AutoBackUp()
        {
            if (MyAutoBackupFileName.Trim().Length > 0)
            {
                Files.SplitFileNameResult dataSetFile = Files.SplitFileName(MyDataSetFileNames.DataSetFullFileName);
                Files.SplitFileNameResult backupFile = Files.SplitFileName(MyAutoBackupFileName);
                string backupFileName = "";
                if (backupFile.Path.Trim().Length == 0)
                {
                    backupFileName = dataSetFile.Path + "\\" + backupFile.FileName + "." + backupFile.Extension;
                }
                else
                {
                    backupFileName = MyAutoBackupFileName;
                }
                if (UseZipCompression && MyDataSetFileNames.DataSetFullFileName.EndsWith(".zip"))
                {
                    backupFileName = GetZipFileName(backupFileName);
                }
                File.Copy(MyDataSetFileNames.DataSetFullFileName, backupFileName, true);
            }
        }

        private void ShowLoadProgressForm()
        {
            if (MyEnableProgressForms)
            {
                if (MyExternalProgressLoadingForm != null)
                {
                    MyCurrentProgressLoadingForm = MyExternalProgressLoadingForm;
                }
                else
                {
                    MyCurrentProgressLoadingForm = new Ixnovia.GUI.WinControls.DefaultLoadingOrSavingProgressForm.DefaultLoadingOrSavingProgressForm(MyProgressFormsMinimumShowTime, Ixnovia.GUI.WinControls.DefaultLoadingOrSavingProgressForm.Enums.ProgressState.Loading);
                }
                MyCurrentProgressLoadingForm.Show();
            }
        }

        private void CloseLoadProgressForm()
        {
            if (MyCurrentProgressLoadingForm != null)
            {
                MyCurrentProgressLoadingForm.Close();
                MyCurrentProgressLoadingForm.Dispose();
            }
        }

        /// <summary>Liest den Sperreintrag der Datenbankdatei aus der Sperrdatei.</summary>
        private FileLockInfoResult GetFileLockInfo()
        {
            FileLockInfoResult result = default(FileLockInfoResult);
            result.LockedFileName = "";
            result.ComputerName = "";
            result.WindowsUserName = "";
            bool lockFileExists = true;
            if (!File.Exists(MyDataSetFileNames.LockFileName))
            {
                lockFileExists = false;
            }
            if (lockFileExists && new FileInfo(MyDataSetFileNames.LockFileName).Length == 0L)
            {
                lockFileExists = false;
            }
            if (lockFileExists)
            {
                Encoding encoding = Encoding.GetEncoding(1252);
                StreamReader reader = null;
                try
                {
                    reader = new StreamReader(MyDataSetFileNames.LockFileName, encoding);
                    while (!reader.EndOfStream)
                    {
                        string[] parts = reader.ReadLine().Split(';');
                        Files.SplitFileNameResult dataSetFile = Files.SplitFileName(MyDataSetFileNames.DataSetFullFileName.ToUpper());
                        Files.SplitFileNameResult lockedFile = Files.SplitFileName(parts[0].ToUpper());
                        if (lockedFile.FileName == dataSetFile.FileName && lockedFile.Extension == dataSetFile.Extension)
                        {
                            result.LockedFileName = parts[0];
                            result.ComputerName = parts[1];
                            result.WindowsUserName = parts[2];
                            break;
                        }
                    }
                    reader.Close();
                    reader.Dispose();
                }
                catch (Exception)
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }
                    throw;
                }
            }
            return result;
        }

        /// <summary>Entfernt den Sperreintrag der Datenbankdatei aus der Sperrdatei (bis zu 3 Versuche).</summary>
        private void Unlock()
        {
            bool lockFileExists = true;
            if (!File.Exists(MyDataSetFileNames.LockFileName))
            {
                lockFileExists = false;
            }
            if (lockFileExists && new FileInfo(MyDataSetFileNames.LockFileName).Length == 0L)
            {
                lockFileExists = false;
            }
            if (lockFileExists)
            {
                List<string> remainingLines = new List<string>();
                Encoding encoding = Encoding.GetEncoding(1252);
                int attempt = 1;
                while (true)
                {
                    try
                    {
                        using (StreamReader reader = new StreamReader(MyDataSetFileNames.LockFileName, encoding))
                        {
                            while (!reader.EndOfStream)
                            {
                                string line = reader.ReadLine();
                                Files.SplitFileNameResult lockedFile = Files.SplitFileName(line.Split(';')[0]);
                                if ((lockedFile.FileName + "." + lockedFile.Extension).ToLower().Trim() != MyDataSetFileNames.DataSetFileName.ToLower().Trim())
                                {
                                    bool alreadyAdded = false;
                                    foreach (string remainingLine in remainingLines)
                                    {
                                        if (remainingLine == line)
                                        {
                                            alreadyAdded = true;
                                        }
                                    }
                                    if (!alreadyAdded)
                                    {
                                        remainingLines.Add(line);
                                    }
                                }
                            }
                            reader.Close();
                        }
                        using (StreamWriter writer = new StreamWriter(MyDataSetFileNames.LockFileName, false, encoding))
                        {
                            foreach (string remainingLine in remainingLines)
                            {
                                writer.WriteLine(remainingLine);
                            }
                            writer.Close();
                            remainingLines.Clear();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (attempt >= 3)
                        {
                            throw new DataBaseCanNotUnlockException("Datenbank-Sperrinformation konnte nicht gelöscht werden.\r\n" + ex.Message, ex);
                        }
                        System.Threading.Thread.Sleep(1000 * attempt);
                        attempt++;
                        continue;
                    }
                    break;
                }
            }
        }

        /// <summary>Löscht die Sperrdatei.</summary>
        public void UnlockAll()
        {
            if (File.Exists(MyDataSetFileNames.LockFileName))
            {
                File.Delete(MyDataSetFileNames.LockFileName);
            }
        }

        /// <summary>Entfernt die Sperreinträge des aktuellen Windows-Benutzers für andere Dateien aus der Sperrdatei.</summary>
        private void UnlockUsersSubFiles()
        {
            bool lockFileExists = true;
            if (!File.Exists(MyDataSetFileNames.LockFileName))
            {
                lockFileExists = false;
            }
            if (lockFileExists && new FileInfo(MyDataSetFileNames.LockFileName).Length == 0L)
            {
                lockFileExists = false;
            }
            if (lockFileExists)
            {
                List<string> remainingLines = new List<string>();
                Encoding encoding = Encoding.GetEncoding(1252);
                StreamReader reader = null;
                StreamWriter writer = null;
                try
                {
                    reader = new StreamReader(MyDataSetFileNames.LockFileName, encoding);
                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        string[] parts = line.Split(';');
                        bool keepLine = true;
                        if (parts[2] == CurrentUser.Name)
                        {
                            Files.SplitFileNameResult lockedFile = Files.SplitFileName(parts[0]);
                            if ((lockedFile.FileName + "." + lockedFile.Extension).ToLower().Trim() != MyDataSetFileNames.DataSetFileName.ToLower().Trim())
                            {
                                keepLine = false;
                            }
                        }
                        if (keepLine)
                        {
                            remainingLines.Add(line);
                        }
                    }
                    reader.Close();
                    reader.Dispose();
                    writer = new StreamWriter(MyDataSetFileNames.LockFileName, false, encoding);
                    foreach (string remainingLine in remainingLines)
                    {
                        writer.WriteLine(remainingLine);
                    }
                    writer.Close();
                    writer.Dispose();
                    remainingLines.Clear();
                }
                catch (Exception ex)
                {
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }
                    if (writer != null)
                    {
                        writer.Close();
                        writer.Dispose();
                    }
                    throw new DataBaseCanNotUnlockException("Datenbank-Sperrinformation konnte nicht gelöscht werden.\r\n" + ex.Message);
                }
            }
        }

        /// <summary>Schreibt den Sperreintrag des aktuellen Rechners und Benutzers in die Sperrdatei.</summary>
        private void WriteFileLockInfo()
        {
            Encoding encoding = Encoding.GetEncoding(1252);
            StreamWriter writer = null;
            StreamReader reader = null;
            List<string> lines = new List<string>();
            Unlock();
            try
            {
                if (File.Exists(MyDataSetFileNames.LockFileName))
                {
                    FileInfo lockFileInfo = new FileInfo(MyDataSetFileNames.LockFileName);
                    if (lockFileInfo.Length > 0L)
                    {
                        reader = new StreamReader(MyDataSetFileNames.LockFileName, encoding);
                        while (!reader.EndOfStream)
                        {
                            string line = reader.ReadLine();
                            lines.Add(line);
                        }
                        reader.Close();
                        reader.Dispose();
                    }
                    File.Delete(MyDataSetFileNames.LockFileName);
                }
                lines.Add(MyDataSetFileNames.DataSetFullFileName + ";" + CurrentComputer.Name.Trim() + ";" + CurrentUser.Name.Trim());
                writer = new StreamWriter(MyDataSetFileNames.LockFileName, false, encoding);
                foreach (string line in lines)
                {
                    writer.WriteLine(line);
                }
                writer.Close();
                writer.Dispose();
            }
            catch (Exception)
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (writer != null)
                {
                    writer.Close();
                    writer.Dispose();
                }
                throw;
            }
        }

        /// <summary>Speichert das Dataset in die XML-Datei.</summary>
        public void Save(bool EmergencySave)
        {
            SaveInternal(EmergencySave);
        }

        /// <summary>Speichert das Dataset mit bis zu 3 Versuchen und prüft das Ergebnis.</summary>
        protected internal bool SaveInternal(bool EmergencySave)
        {
            bool result = false;
            bool saveAllowed = true;
            if (IsReadonly)
            {
                throw new DataBaseIsReadOnlyException("Datenbank gesperrt");
            }
            if (IsDeleted)
            {
                throw new DataBaseIsDeletedException("Zugrundeliegendes Dataset wurde bereits gelöscht!");
            }
            if (!MyDatabaseCreated && !MyLoadedSuccessfully)
            {
                saveAllowed = false;
            }
            if (MyDataSetToFill == null)
            {
                saveAllowed = false;
            }
            if (saveAllowed)
            {
                if (UseZipCompression && MyDataSetFileNames.DataSetFullFileName.ToLower().EndsWith(".xml"))
                {
                    if (File.Exists(MyDataSetFileNames.DataSetFullFileName))
                    {
                        string backupFileName = MyDataSetFileNames.DataSetFullFileName + ".bak";
                        File.Delete(backupFileName);
                        File.Move(MyDataSetFileNames.DataSetFullFileName, backupFileName);
                    }
                    MyDataSetFileNames.DataSetFullFileName = GetZipFileName(MyDataSetFileNames.DataSetFullFileName);
                }
                try
                {
                    if (!EmergencySave)
                    {
                        ShowSaveProgressForm();
                    }
                    bool saved = false;
                    int maxAttempts = 3;
                    byte[] xmlHeader = Encoding.GetEncoding(1252).GetBytes("<?xml version=\"1.0\" standalone=\"yes\"?>\r\n");
                    for (int attempt = 1; attempt <= maxAttempts; attempt++)
                    {
                        if (File.Exists(MyDataSetFileNames.DataSetFullFileName))
                        {
                            File.Delete(MyDataSetFileNames.DataSetFullFileName);
                        }
                        FileOptions options = UseWriteThrough ? FileOptions.WriteThrough : FileOptions.None;
                        using (FileStream fileStream = new FileStream(MyDataSetFileNames.DataSetFullFileName, FileMode.Create, FileAccess.Write, FileShare.None, 8192, options))
                        {
                            if (UseZipCompression)
                            {
                                using (Stream zipStream = ZipUnzip.CreateZipOutputStream(fileStream, MyDataSetFileNames.DataSetFileName, false))
                                {
                                    zipStream.Write(xmlHeader, 0, xmlHeader.Length);
                                    MyDataSetToFill.WriteXml(zipStream, XmlWriteMode.IgnoreSchema);
                                }
                            }
                            else
                            {
                                fileStream.Write(xmlHeader, 0, xmlHeader.Length);
                                MyDataSetToFill.WriteXml(fileStream, XmlWriteMode.IgnoreSchema);
                            }
                            fileStream.Flush(true);
                        }
                        if (!GetDataSetXMLWriteStatus(MyDataSetFileNames.DataSetFullFileName, MyDataSetName))
                        {
                            if (File.Exists(MyDataSetFileNames.DataSetFullFileName))
                            {
                                File.Delete(MyDataSetFileNames.DataSetFullFileName);
                            }
                        }
                        else
                        {
                            saved = true;
                            break;
                        }
                    }
                    if (!saved)
                    {
                        DataSetSaveFailedEventHandler handler = DataSetSaveFailed;
                        if (handler != null)
                        {
                            handler("Das Dataset konnte nicht in die Datei " + MyDataSetFileNames.DataSetFullFileName + " geschrieben werden.\r\nIngesamt sind " + maxAttempts.ToString() + " Versuche gescheitert!");
                        }
                    }
                    CloseSavingProgressForm();
                    result = saved;
                }
                catch (Exception)
                {
                    CloseSavingProgressForm();
                    throw;
                }
            }
            return result;
        }

        private void ShowSaveProgressForm()
        {
            if (MyEnableProgressForms)
            {
                if (MyExternalProgressSavingForm != null)
                {
                    MyCurrentProgressSavingForm = MyExternalProgressSavingForm;
                }
                else
                {
                    MyCurrentProgressSavingForm = new Ixnovia.GUI.WinControls.DefaultLoadingOrSavingProgressForm.DefaultLoadingOrSavingProgressForm(MinimumShowTime, Ixnovia.GUI.WinControls.DefaultLoadingOrSavingProgressForm.Enums.ProgressState.Saving);
                }
                MyCurrentProgressSavingForm.Show();
            }
        }

        private void CloseSavingProgressForm()
        {
            if (MyCurrentProgressSavingForm != null)
            {
                MyCurrentProgressSavingForm.Close();
                MyCurrentProgressSavingForm.Dispose();
            }
        }

        /// <summary>Prüft, ob die gespeicherte Datei mit dem schließenden Tag des Datasets endet.</summary>
        private bool GetDataSetXMLWriteStatus(string FileName, string DataSetName)
        {
            bool written = false;
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(FileName, FileMode.Open);
                if (fileStream.Length >= 100L)
                {
                    string lastText = "";
                    string endTag;
                    if (UseZipCompression)
                    {
                        using (Stream unzipStream = ZipUnzip.CreateUnzipInputStream(fileStream, false))
                        {
                            StreamReader reader = new StreamReader(unzipStream);
                            while (!reader.EndOfStream)
                            {
                                lastText = reader.ReadLine();
                            }
                        }
                    }
                    else
                    {
                        fileStream.Seek(-100L, SeekOrigin.End);
                        while (fileStream.Position < fileStream.Length)
                        {
                            byte value = (byte)fileStream.ReadByte();
                            lastText += Convert.ToChar(value).ToString();
                        }
                    }
                    endTag = "</" + DataSetName.Trim() + ">";
                    if (lastText.EndsWith(endTag))
                    {
                        written = true;
                    }
                }
                fileStream.Flush();
                fileStream.Close();
                fileStream.Dispose();
            }
            catch (Exception)
            {
                if (fileStream != null)
                {
                    fileStream.Flush();
                    fileStream.Close();
                    fileStream.Dispose();
                }
                throw;
            }
            return written;
        }

        /// <summary>Entsperrt und löscht die Datenbankdatei.</summary>
        public void Delete()
        {
            if (IsReadonly)
            {
                throw new DataBaseIsReadOnlyException("");
            }
            Unlock();
            if (File.Exists(MyDataSetFileNames.DataSetFullFileName))
            {
                File.Delete(MyDataSetFileNames.DataSetFullFileName);
            }
            MyIsDeleted = true;
        }

        /// <summary>Speichert (falls nicht unterdrückt) und entsperrt die Datenbank.</summary>
        public void Close()
        {
            if (!IsReadonly && !IsDeleted)
            {
                if (!SkipSaveOnClose)
                {
                    Save(false);
                }
                Unlock();
                if (MyUnlockOtherFilesByUser)
                {
                    UnlockUsersSubFiles();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!MyDisposedValue)
            {
                Unlock();
            }
            MyDisposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //Wenn dies auf true gesetzt ist wird vor XML Laden geprüft, ob auf der Platte eine zip-Datei mit dem gleichen Namen wie das XML-File existiert
        private bool _UseZipCompression;
        private bool _UseWriteThrough;
        private bool _SkipSaveOnClose;
    }
}
