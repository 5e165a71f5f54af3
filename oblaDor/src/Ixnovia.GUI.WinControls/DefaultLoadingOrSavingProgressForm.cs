using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Ixnovia.GUI.WinControls.DefaultLoadingOrSavingProgressForm
{
    public class Enums
    {
        public enum ProgressState
        {
            Loading = 0,
            Saving = 1
        }
    }

    /// <summary>
    /// Hinweisfenster während des Ladens oder Speicherns; es bleibt mindestens MinimumShowTime
    /// Millisekunden sichtbar, damit der Anwender es lesen kann.
    /// </summary>
    public class DefaultLoadingOrSavingProgressForm : Form
    {
        #region Designer
        private Label lblState;
        private ProgressBar prgProgress;

        private void InitializeComponent()
        {
            this.lblState = new Label();
            this.prgProgress = new ProgressBar();
            this.SuspendLayout();
            // 
            // lblState
            // 
            this.lblState.Location = new Point(12, 12);
            this.lblState.Name = "lblState";
            this.lblState.Size = new Size(296, 20);
            this.lblState.TabIndex = 0;
            // 
            // prgProgress
            // 
            this.prgProgress.Location = new Point(12, 38);
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new Size(296, 18);
            this.prgProgress.Style = ProgressBarStyle.Marquee;
            this.prgProgress.TabIndex = 1;
            // 
            // DefaultLoadingOrSavingProgressForm
            // 
            this.ClientSize = new Size(320, 68);
            this.ControlBox = false;
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.prgProgress);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DefaultLoadingOrSavingProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion

        private int MyMinimumShowTime;
        private Stopwatch MyShowTime = new Stopwatch();

        public DefaultLoadingOrSavingProgressForm(int MinimumShowTime, Enums.ProgressState State)
        {
            this.InitializeComponent();
            this.MyMinimumShowTime = MinimumShowTime;
            if (State == Enums.ProgressState.Loading)
            {
                this.Text = "Laden";
                this.lblState.Text = "Die Daten werden geladen. Bitte warten...";
            }
            else
            {
                this.Text = "Speichern";
                this.lblState.Text = "Die Daten werden gespeichert. Bitte warten...";
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                // Der Aufrufer arbeitet ohne Nachrichtenschleife weiter: jetzt zeichnen
                this.MyShowTime.Restart();
                this.Refresh();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            long Remaining = this.MyMinimumShowTime - this.MyShowTime.ElapsedMilliseconds;
            if (this.MyShowTime.IsRunning && Remaining > 0)
            {
                System.Threading.Thread.Sleep((int)Remaining);
            }
            base.OnFormClosing(e);
        }
    }
}
