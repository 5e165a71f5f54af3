using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using oblaDor;
using oblaDor.rk.Datepicker;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>SplashScreen, Datumsauswahl mit Kalenderwoche und Passwortdialog.</summary>
    public class WinControlsTests : OblaDorTest
    {
        private static string TextOf(Form form, string name) => form.Controls[name].Visible ? form.Controls[name].Text : null;

#pragma warning disable CS0618 // SplashScreen ist als veraltet markiert, das Programm zeigt es dennoch
        [Fact]
        public void SplashScreenShowsProgramData()
        {
            using (var splash = new SplashScreen("ELODatevCommunicator", "SN-4711", "18.7.1", "18.7.1", "", "Lizenz gültig", 0))
            {
                splash.Show();
                Application.DoEvents();
                Assert.Equal("ELODatevCommunicator", TextOf(splash, "lblProgName"));
                Assert.Equal("SN-4711", TextOf(splash, "lblSerialNo"));
                Assert.Equal("Programm - Version: 18.7.1", TextOf(splash, "lblProgVersion"));
                Assert.Equal("Datenbank-Version:  18.7.1", TextOf(splash, "lblDataBaseVersion"));
                Assert.Equal("Lizenz gültig", TextOf(splash, "lblLicenceInfo"));
                Assert.Equal(new Size(722, 622), splash.BackgroundImage.Size);
            }
        }

        [Fact]
        public void SplashScreenDefaultsAndAutoClose()
        {
            var splash = new SplashScreen("ELODatevCommunicator", "", "", "", "Beta", "", 1);
            Control progVersion = splash.Controls["lblProgVersion"], dataBaseVersion = splash.Controls["lblDataBaseVersion"];
            Stopwatch watch = Stopwatch.StartNew();
            splash.Show();
            Application.DoEvents(); // zeigt an, wartet die Sekunde und schließt
            System.Version version = typeof(SplashScreen).Assembly.GetName().Version;
            Assert.Equal("Programm - Version: " + version.Major + "." + version.Minor + "." + version.Build + " - Beta", progVersion.Text);
            Assert.Equal("", dataBaseVersion.Text);
            Assert.InRange(watch.ElapsedMilliseconds, 900, 10000);
            Assert.True(splash.IsDisposed);
        }
#pragma warning restore CS0618

        [Fact]
        public void DatePickerShowsCalendarWeek()
        {
            using (var picker = new KalenderwochenBerucksichtigter_DatePicker { Value = new System.DateTime(2021, 1, 3), Size = new Size(120, 20) })
            using (var bitmap = new Bitmap(120, 20))
            {
                Assert.Equal(53, Ixnovia.GUI.WinControls.V1.DKD_DateTimeExtensions.DKD_KW(picker.Value));
                picker.DrawToBitmap(bitmap, new Rectangle(0, 0, 120, 20));
                bool blue = false;
                for (int x = 2; x < 16; x++)
                    for (int y = 0; y < 14; y++)
                    {
                        Color pixel = bitmap.GetPixel(x, y);
                        blue |= pixel.B > 150 && pixel.R < 100 && pixel.G < 100;
                    }
                Assert.True(blue); // die Kalenderwoche steht blau links oben
            }
        }

        [Fact]
        public void PasswordDialog()
        {
            using (var dialog = new dlgGetPassword { Title = "Interner Bereich", Prompt = "Passwort interner Bereich:" })
            {
                string prompt = null;
                using (Answer(f => f.Text == "Interner Bereich", f => { prompt = f.Controls["lblPrompt"].Text; Type(f, "txtPassword", "imperator", "btnOK"); }))
                {
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                }
                Assert.Equal("Passwort interner Bereich:", prompt);
                Assert.Equal("imperator", dialog.Password);
            }
        }
    }
}
