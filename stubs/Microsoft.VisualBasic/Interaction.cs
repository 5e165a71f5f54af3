// Stand-in für die Laufzeitbibliothek Microsoft.VisualBasic (Mono unter Debian hat sie nicht,
// das NuGet-Paket für netstandard kennt Interaction, Strings.Format, Conversion, VBMath,
// Information und DateAndTime nicht). Enthalten sind nur die Mitglieder, die oblaDor aufruft,
// und sie tun die echte Arbeit. Diese Datei: MsgBox und InputBox samt ihren Aufzählungen.
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
    #region Aufzählungen
    /// <summary>Schaltflächen, Symbol, Standardschaltfläche und Modus eines MsgBox-Aufrufs (Werte wie in VB).</summary>
    [System.Flags]
    public enum MsgBoxStyle
    {
        ApplicationModal = 0,
        DefaultButton1 = 0,
        OkOnly = 0,
        OkCancel = 1,
        AbortRetryIgnore = 2,
        YesNoCancel = 3,
        YesNo = 4,
        RetryCancel = 5,
        Critical = 16,
        Question = 32,
        Exclamation = 48,
        Information = 64,
        DefaultButton2 = 256,
        DefaultButton3 = 512,
        SystemModal = 4096,
        MsgBoxHelp = 16384,
        MsgBoxSetForeground = 65536,
        MsgBoxRight = 524288,
        MsgBoxRtlReading = 1048576
    }

    /// <summary>Die gedrückte Schaltfläche einer MsgBox (Werte wie DialogResult).</summary>
    public enum MsgBoxResult
    {
        Ok = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }

    /// <summary>Art des Zeichenkettenvergleichs.</summary>
    public enum CompareMethod
    {
        Binary = 0,
        Text = 1
    }
    #endregion

    public sealed class Interaction
    {
        /// <summary>Zeigt die Meldung über MessageBox; die Bits von Buttons haben dieselben Werte wie MessageBoxButtons,
        /// MessageBoxIcon, MessageBoxDefaultButton und MessageBoxOptions.</summary>
        public static MsgBoxResult MsgBox(object Prompt, MsgBoxStyle Buttons = MsgBoxStyle.OkOnly, object Title = null)
        {
            int style = (int)Buttons;
            DialogResult result = MessageBox.Show(
                System.Convert.ToString(Prompt),
                Title == null ? ApplicationTitle() : System.Convert.ToString(Title),
                (MessageBoxButtons)(style & 0x7),
                (MessageBoxIcon)(style & 0x70),
                (MessageBoxDefaultButton)(style & 0x300),
                (MessageBoxOptions)(style & 0x180000));
            return (MsgBoxResult)result;
        }

        /// <summary>Fragt einen Text ab; Abbrechen liefert "" (wie VB).</summary>
        public static string InputBox(string Prompt, string Title = "", string DefaultResponse = "", int XPos = -1, int YPos = -1)
        {
            using (Form form = new Form())
            {
                Label label = new Label { Text = Prompt, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(280, 60) };
                TextBox textBox = new TextBox { Text = DefaultResponse, Location = new System.Drawing.Point(12, 80), Size = new System.Drawing.Size(370, 20) };
                Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(305, 10) };
                Button buttonCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(305, 40) };
                form.Text = Title.Length == 0 ? ApplicationTitle() : Title;
                form.ClientSize = new System.Drawing.Size(394, 112);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.Controls.AddRange(new Control[] { label, textBox, buttonOK, buttonCancel });
                form.AcceptButton = buttonOK;
                form.CancelButton = buttonCancel;
                if (XPos == -1 || YPos == -1)
                {
                    form.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new System.Drawing.Point(XPos / 15, YPos / 15); // VB misst in Twips
                }
                return form.ShowDialog() == DialogResult.OK ? textBox.Text : "";
            }
        }

        private static string ApplicationTitle()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
            return assembly == null ? "" : assembly.GetName().Name;
        }
    }
}
