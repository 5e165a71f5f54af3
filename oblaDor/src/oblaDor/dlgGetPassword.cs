using System;
using System.Drawing;
using System.Windows.Forms;

namespace oblaDor
{
    /// <summary>
    /// Dialog zur Eingabe eines Passworts (OK / Abbrechen), z.B. für verschlüsselte Zip-Dateien.
    /// </summary>
    public class dlgGetPassword : Form
    {
        #region Designer
        private Label lblPrompt;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new Point(12, 9);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new Size(360, 45);
            this.lblPrompt.TabIndex = 0;
            this.lblPrompt.Text = "Passwort:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(12, 57);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(360, 20);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 88);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Abbrechen";
            // 
            // dlgGetPassword
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 123);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgGetPassword";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Passworteingabe";
            this.VisibleChanged += new EventHandler(this.dlgGetPassword_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public dlgGetPassword()
        {
            this.InitializeComponent();
        }

        public string Title
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public string Prompt
        {
            get { return this.lblPrompt.Text; }
            set { this.lblPrompt.Text = value; }
        }

        public string Password
        {
            get { return this.txtPassword.Text; }
        }

        private void dlgGetPassword_VisibleChanged(object sender, EventArgs e)
        {
            // Bei wiederholter Abfrage (falsches Passwort) neu eingeben lassen
            if (this.Visible)
            {
                this.txtPassword.Clear();
                this.txtPassword.Focus();
            }
        }
    }
}
