using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Tests.OblaDor
{
    /// <summary>Grundlage der oblaDor-Tests: deutsche Kultur (wie beim Anwender) und ein eigenes Arbeitsverzeichnis.</summary>
    public abstract class OblaDorTest : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "oblaDorTest-" + Guid.NewGuid().ToString("N"));

        protected OblaDorTest()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Directory.CreateDirectory(Dir);
        }

        public virtual void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Directory.Delete(Dir, true);
        }

        /// <summary>Beantwortet das nächste sichtbare Fenster, auf das find passt, sobald es erscheint (wie ein Anwender).</summary>
        protected static IDisposable Answer(Func<Form, bool> find, Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && find(f));
                if (form != null)
                {
                    timer.Stop();
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>Trägt in das Textfeld ein und drückt die Schaltfläche (Namen aus dem Designer).</summary>
        protected static void Type(Form form, string textBox, string text, string button)
        {
            form.Controls[textBox].Text = text;
            ((Button)form.Controls[button]).PerformClick();
        }
    }
}
