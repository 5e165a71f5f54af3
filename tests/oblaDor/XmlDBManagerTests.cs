using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using oblaDor;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>der XML-Datenbank-Manager, aufgerufen wie vom Programm (Datenpfad, Creator, Updater).</summary>
    public class XmlDBManagerTests : OblaDorTest
    {
        private const string Version = "18.7.1";
        private readonly List<string> _updates = new List<string>();

        private string DataBaseFile => Path.Combine(Dir, "Test-Database.xml");
        private string LockFile => Path.Combine(Dir, "Test-DataLock.xml");

        private static DataSet NewDataSet()
        {
            var dataSet = new DataSet("TestDatabase");
            dataSet.Tables.Add("tabDataBaseVersion").Columns.Add("Version", typeof(string));
            DataTable settings = dataSet.Tables.Add("tabSettings");
            settings.Columns.Add("Name", typeof(string));
            settings.Columns.Add("Wert", typeof(int));
            return dataSet;
        }

        private xmlDBManager NewManager(DataSet dataSet, string requiredVersion = Version, bool zip = false)
        {
            return new xmlDBManager("", "", Dir, dataSet, "Test-Database.xml", requiredVersion, "Test-DataLock.xml",
                d => { d.Tables["tabDataBaseVersion"].Rows.Add(Version); d.Tables["tabSettings"].Rows.Add("Intervall", 5); },
                (file, current, required) => { _updates.Add(current + ">" + required); return false; })
            { CreateIfDoesntExist = true, EnableProgressForms = false, UseZipCompression = zip };
        }

        private void CreateDataBase(bool zip = false)
        {
            using (xmlDBManager manager = NewManager(NewDataSet(), zip: zip))
            {
                manager.Load();
                manager.Close();
            }
        }

        [Fact]
        public void CreateLockSaveCloseAndReadBack()
        {
            DataSet dataSet = NewDataSet();
            using (xmlDBManager manager = NewManager(dataSet))
            {
                manager.Load();
                Assert.True(manager.DataBaseCreated);
                Assert.True(File.Exists(DataBaseFile));
                Assert.StartsWith(Dir + @"\Test-Database.xml;" + System.Environment.MachineName + ";", File.ReadAllText(LockFile));
                dataSet.Tables["tabSettings"].Rows[0]["Wert"] = 42;
                manager.Save(false);
                manager.Close();
                Assert.Equal("", File.ReadAllText(LockFile));
            }
            DataSet reloaded = NewDataSet();
            using (xmlDBManager manager = NewManager(reloaded))
            {
                manager.Load();
                Assert.False(manager.DataBaseCreated);
                Assert.Equal(42, reloaded.Tables["tabSettings"].Rows[0]["Wert"]);
                Assert.Equal(Version, manager.GetVersion(DataBaseFile));
            }
            Assert.Empty(_updates);
        }

        [Fact]
        public void LockedByAnotherComputer()
        {
            CreateDataBase();
            using (xmlDBManager first = NewManager(NewDataSet()))
            using (xmlDBManager second = NewManager(NewDataSet()))
            {
                first.Load();
                second.Load(); // derselbe Rechner und Benutzer darf weiterarbeiten
                Assert.False(second.IsReadonly);
            }
            File.WriteAllText(LockFile, DataBaseFile + ";RECHNER2;DOMAENE\\meier\r\n");
            xmlDBManager refusing = NewManager(NewDataSet());
            refusing.ThrowExceptionWhenLocked = true;
            var locked = Assert.Throws<xmlDBManager.DataBaseIsLockedException>(() => refusing.Load());
            Assert.Equal("RECHNER2", locked.ComputerName);
            Assert.Equal("DOMAENE\\meier", locked.UserName);
            using (xmlDBManager readOnly = NewManager(NewDataSet()))
            {
                readOnly.LoadWhenLocked = true;
                readOnly.Load();
                Assert.True(readOnly.IsReadonly);
                Assert.Throws<xmlDBManager.DataBaseIsReadOnlyException>(() => readOnly.Save(false));
                readOnly.Close();
                Assert.Contains("RECHNER2", File.ReadAllText(LockFile)); // die fremde Sperre bleibt
            }
        }

        [Fact]
        public void ZipCompressionAndBackup()
        {
            CreateDataBase(zip: true);
            string zipFile = Path.Combine(Dir, "Test-Database.zip");
            Assert.False(File.Exists(DataBaseFile));
            Assert.True(ZipUnzip.IsZipfile(zipFile));
            DataSet reloaded = NewDataSet();
            using (xmlDBManager manager = NewManager(reloaded, zip: true))
            {
                manager.AutoBackupFileName = "Backup.xml";
                manager.Load();
                Assert.Equal(5, reloaded.Tables["tabSettings"].Rows[0]["Wert"]);
                Assert.Equal(Version, manager.GetVersion(zipFile));
            }
            Assert.True(ZipUnzip.IsZipfile(Path.Combine(Dir, "Backup.zip")));
        }

        [Fact]
        public void VersionUpdateAndCountrySettings()
        {
            CreateDataBase();
            var failed = Assert.Throws<xmlDBManager.DataBaseUpdateException>(() => NewManager(NewDataSet(), "18.8.0").Load());
            Assert.Contains("Das Update von der Version 18.7.1auf die Version 18.8.0 war nicht erfolgreich.", failed.Message);
            Assert.Equal(new[] { "18.7.1>18.8.0" }, _updates);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; // "18.7.1" ist nur mit deutschen Zahlenformaten eine Zahl
            Assert.Throws<xmlDBManager.IllegalCountrySettingsException>(() => NewManager(NewDataSet()).Load());
        }

        [Fact]
        public void MissingDataBase()
        {
            var manager = NewManager(NewDataSet());
            manager.ThrowExceptionWhenDataBaseNotFound = true;
            Assert.Throws<xmlDBManager.DatabaseFileNotFoundException>(() => manager.Load());
            var withoutCreator = new xmlDBManager("", "", Dir, NewDataSet(), "Test-Database.xml", Version, "Test-DataLock.xml", null, null) { CreateIfDoesntExist = true, EnableProgressForms = false };
            Assert.Throws<xmlDBManager.DataBaseCreateException>(() => withoutCreator.Load());
            Assert.Throws<System.ApplicationException>(() => new xmlDBManager("", "", Dir, NewDataSet(), @"sub\Test-Database.xml", Version, "Test-DataLock.xml", null, null));
        }

        [Fact]
        public void FirstStartAsksNewOrReload()
        {
            var manager = NewManager(NewDataSet());
            manager.CreateIfDoesntExist = false;
            using (Answer(f => f.Name == "AskNewOrReloadForm", f => ((System.Windows.Forms.Button)f.Controls["btnCancel"]).PerformClick()))
            {
                Assert.Throws<xmlDBManager.UserAbortedException>(() => manager.Load());
            }
            using (Answer(f => f.Name == "AskNewOrReloadForm", f => ((System.Windows.Forms.Button)f.Controls["btnNew"]).PerformClick()))
            {
                manager.Load();
            }
            Assert.True(manager.DataBaseCreated);
            manager.Dispose();
        }

        [Fact]
        public void ProgressFormStaysForMinimumShowTime()
        {
            using (xmlDBManager manager = NewManager(NewDataSet()))
            {
                manager.EnableProgressForms = true;
                manager.MinimumShowTime = 400;
                manager.Load();
                Stopwatch watch = Stopwatch.StartNew();
                manager.Save(false);
                Assert.InRange(watch.ElapsedMilliseconds, 380, 5000);
            }
        }
    }
}
