using System.Drawing;
using System.Windows.Forms;

namespace Ixnovia.GUI.WinControls.AskNewOrReloadForm
{
    /// <summary>
    /// Fragt, was geschehen soll, wenn keine Anwendungsdatenbank gefunden wurde:
    /// neu anlegen (Yes), anderes Verzeichnis wählen (No) oder abbrechen (Cancel).
    /// </summary>
    public class AskNewOrReloadForm : Form
    {
        #region Designer
        private Label lblMessage;
        private Button btnNew;
        private Button btnReload;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnNew = new Button();
            this.btnReload = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(420, 110);
            this.lblMessage.TabIndex = 0;
            // 
            // btnNew
            // 
            this.btnNew.DialogResult = DialogResult.Yes;
            this.btnNew.Location = new Point(12, 128);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(135, 23);
            this.btnNew.TabIndex = 1;
            this.btnNew.Text = "Neu anlegen";
            // 
            // btnReload
            // 
            this.btnReload.DialogResult = DialogResult.No;
            this.btnReload.Location = new Point(155, 128);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new Size(135, 23);
            this.btnReload.TabIndex = 2;
            this.btnReload.Text = "Verzeichnis wählen";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(135, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // AskNewOrReloadForm
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(444, 163);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnReload);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskNewOrReloadForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Anwendungsdatenbank";
            this.ResumeLayout(false);
        }
        #endregion

        public AskNewOrReloadForm(string Message)
        {
            this.InitializeComponent();
            this.lblMessage.Text = Message;
        }
    }
}
