using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixnovia.Application.ELODatevCommunicator;
using Ixnovia.Strings;
using Tests.Common;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// Beantwortet die modalen Fenster, die das Programm öffnet (WinForms-Timer auf dem Testthread),
    /// und merkt sich ihre Titel. Ohne eigene Antwort: AskNewOrReloadForm "neu anlegen", sonst schließen.
    /// </summary>
    internal sealed class Answerer : IDisposable
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };
        private readonly Dictionary<Form, int> _seen = new Dictionary<Form, int>();
        internal readonly List<string> Titles = new List<string>();

        internal Answerer(Func<Form, bool> answer = null)
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form gone in _seen.Keys.Where(f => !f.Visible).ToList()) _seen.Remove(gone);
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    int ticks;
                    _seen.TryGetValue(form, out ticks);
                    _seen[form] = ++ticks;
                    if (ticks != 2) continue; // erst antworten, wenn das Fenster steht (Shown ist durch)
                    Titles.Add(form.Text);
                    if (answer != null && answer(form)) continue;
                    if (form.GetType().Name == "AskNewOrReloadForm") form.DialogResult = DialogResult.Yes;
                    else form.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose() { _timer.Dispose(); }
    }

    public class AppTests : IDisposable
    {
        internal const string ImperatorPassword = "ixImperator18";
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "elodatev-" + Guid.NewGuid().ToString("N"));
        private readonly List<Converter> _converters = new List<Converter>();
        private List<string> _startDialogs;

        public AppTests()
        {
            Directory.CreateDirectory(_dataPath);
        }

        /// <summary>Wie Program.Main: deutsche Formate, Converter, Init(Datenordner); ein laufender Converter wird vorher freigegeben.</summary>
        private Converter Start()
        {
            foreach (Converter running in _converters) running.Release();
            _converters.Clear();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            var converter = new Converter();
            using (var answerer = new Answerer())
            {
                Assert.True(converter.Init(_dataPath));
                _startDialogs = answerer.Titles;
            }
            _converters.Add(converter);
            return converter;
        }

        public void Dispose()
        {
            foreach (Converter converter in _converters) converter.Release();
            Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void FirstStartAsks_OkSavesAndSurvivesRestart_CancelDiscards()
        {
            Converter first = Start();
            Assert.Single(_startDialogs); // AskNewOrReloadForm
            Assert.True(File.Exists(Path.Combine(_dataPath, Converter.DATABASEFILENAME)));

            using (var form = new SettingsForm(first))
            {
                form.Show();
                form.textBoxProxyPort.Text = "3128";
                form.textBoxProxyPort.DataBindings["Text"].WriteValue(); // Feld verlassen
                form.textBoxDatevBeraterNr.Focus(); // das erste Feld hat nach dem Öffnen den Fokus
                form.textBoxDatevBeraterNr.Text = "455148"; // eingetippt, Feld hat beim Klick auf Ok noch den Fokus
                form.buttonOk.PerformClick();
                Assert.Contains("<DatevBeraterNr>455148</DatevBeraterNr>", File.ReadAllText(Path.Combine(_dataPath, Converter.DATABASEFILENAME))); // von Ok gespeichert
            }

            Converter second = Start();
            Assert.Empty(_startDialogs);
            Assert.Equal(3128, second.Settings.SettingsRow.ProxyPort);
            using (var form = new SettingsForm(second))
            {
                form.Show();
                form.textBoxProxyPort.Text = "8080"; // eingetippt, Feld nicht verlassen
                form.buttonCancel.PerformClick();
            }
            Assert.Equal(3128, second.Settings.SettingsRow.ProxyPort);
        }

        [Fact]
        public void FieldRules_ShowTheirMessage_AndLowerAboveUpperGives37()
        {
            Converter converter = Start();
            var errors = new ErrorProvider();
            using (var form = new SettingsForm(converter))
            {
                form.Show();
                Func<TextBox, string, int> check = (textBox, text) =>
                {
                    textBox.Text = text;
                    return converter.Settings.Validate(textBox, errors, false).MessageID;
                };
                Assert.Equal(6, check(form.textBoxDatevBeraterNr, "1000"));
                Assert.Equal(converter.Messenger[6].Text(), errors.GetError(form.textBoxDatevBeraterNr));
                Assert.Equal(-1, check(form.textBoxDatevBeraterNr, "1001"));
                Assert.Equal(8, check(form.textBoxSQLServerName, ""));
                Assert.Equal(-1, check(form.textBoxProxyPort, "0"));
                Assert.Equal(31, check(form.textBoxWebServicesTimeout, "0"));
                Assert.Equal(40, check(form.textBoxDatevAPIPageSize, "1001"));
                Assert.Equal(41, check(form.textBoxDebtorsRanges, "10000-69999;70000"));
                Assert.Equal(42, check(form.textBoxCreditorsRanges, "80000-70000"));
                Assert.Equal(-1, check(form.textBoxCreditorsRanges, "0"));
            }

            var row = converter.Settings.SettingsRow;
            Assert.Equal(34, converter.Settings.Validate().MessageID); // Vorgaben der neuen Datenbank sind unvollständig
            row.DatevBeraterNr = 455148; row.MandantenNr = 10001;
            row.SQLServerName = "127.0.0.1,1433"; row.SQLServerLogin = "elo"; row.SQLServerPassword = "elo"; row.SQLServerDataBaseName = "ELO";
            row.DatevAPIBaseURL = "http://127.0.0.1/datev/api/"; row.DatevAPIUserName = "datev"; row.DatevAPIPassword = "geheim";
            Assert.Equal(-1, converter.Settings.Validate().MessageID);
            row.ImpersonalAccountsLowerBound = 5000; row.ImpersonalAccountsUpperBound = 4000;
            Assert.Equal(37, converter.Settings.Validate().MessageID);
        }

        [Fact]
        public void DetermineNumberRanges_ZeroOrRanges_ElseThrows()
        {
            Assert.Empty(Stringfunctions.DetermineNumberRanges("0"));
            Assert.Equal(new[] { Tuple.Create(10000, 69999), Tuple.Create(70000, 79999) },
                         Stringfunctions.DetermineNumberRanges(" 10000-69999; 70000-79999 "));
            foreach (string bad in new[] { "", "10000", "69999-10000", "a-b", "1-2;", "-5-7" })
            {
                Assert.Throws<ArgumentException>(() => Stringfunctions.DetermineNumberRanges(bad));
            }
        }

        [Fact]
        public void TestDatevConnectionButton_AnswersFromTheStandIn()
        {
            Converter converter = Start();
            using (var datev = new StandIn("datev_api.py", StandIn.DataFile("datev.json"), "datev", "geheim"))
            using (var form = new SettingsForm(converter))
            using (var answerer = new Answerer())
            {
                form.Show();
                form.textBoxDatevAPIBaseURL.Text = "http://127.0.0.1:" + datev.Port + "/datev/api/";
                form.textBoxDatevAPIUserName.Text = "datev";
                form.textBoxDatevAPIPassword.Text = "geheim";
                form.buttonTestDatevAPIBaseURL.PerformClick();
                form.textBoxDatevAPIPassword.Text = "falsch";
                form.buttonTestDatevAPIBaseURL.PerformClick();
                Assert.Equal(new[] { "Nr.:32", "Nr.:33" }, answerer.Titles.Select(t => t.Substring(t.LastIndexOf("Nr.:"))));
            }
        }

        [Fact]
        public void LicenceInfo_NoLicenceFile_DamagedLicenceFile()
        {
            Converter converter = Start();
            string shown = null;
            using (var answerer = new Answerer(f => { shown = f.Controls["textBoxLicenceInfo"]?.Text; return false; }))
            using (var info = new LicenceInfo(converter))
            {
                info.ShowDialog();
            }
            Assert.StartsWith("Keine Lizenzinformationen vorhanden!", shown);
            Assert.False(converter.Licencing.LicenceIsValid);

            File.WriteAllText(Path.Combine(_dataPath, "ELODatevCommunicator.LIC"), "kein gültiger Lizenzschlüssel\r\n");
            Converter damaged = Start();
            Assert.StartsWith("Die Lizenzdatei ist fehlerhaft oder beschädigt", damaged.Licencing.CheckLicence());
            Assert.False(damaged.Licencing.LicenceIsValid);
        }

        [Fact]
        public void ProgramInfo_ShowsNameSerialAndVersions()
        {
            Converter converter = Start();
            var labels = new Dictionary<string, string>();
            using (var form = new SettingsForm(converter))
            using (new Answerer(f =>
            {
                foreach (Control c in f.Controls) labels[c.Name] = c.Text;
                return false;
            }))
            {
                form.Show();
                form.ToolStripButtonInfo.PerformClick();
            }
            Assert.Equal("ELODatevCommunicator", labels["lblProgName"]);
            Assert.Equal("020068", labels["lblSerialNo"]);
            Assert.Equal("Programm - Version: 18.7.1", labels["lblProgVersion"]);
            Assert.Equal("Datenbank-Version:  18.7.1", labels["lblDataBaseVersion"]);
        }

        [Fact]
        public void AtKey_AsksImperatorPassword_WrongGives35_RightOpensInternalFunctions()
        {
            Converter converter = Start();
            var passwords = new Queue<string>(new[] { "falsch", ImperatorPassword });
            using (var form = new SettingsForm(converter))
            using (var answerer = new Answerer(f =>
            {
                if (!(f is oblaDor.dlgGetPassword)) return false;
                f.Controls["txtPassword"].Text = passwords.Dequeue();
                f.DialogResult = DialogResult.OK;
                return true;
            }))
            {
                form.Show();
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                               .Invoke(form, new object[] { new KeyPressEventArgs('@') });
                Assert.Equal(4, answerer.Titles.Count);
                Assert.EndsWith("Nr.:35", answerer.Titles[1]);
                Assert.Equal("ELODatevCommunicator - Interner Bereich", answerer.Titles[3]);
            }
        }
    }
}
