using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ixnovia.Application.ELODatevCommunicator.GUI
{
    /// <summary>
    /// Interner Bereich (nur mit dem Imperator-Passwort): Testbuchungen für eine Export-ID in tabBookings einfügen.
    /// </summary>
    internal class InternalFunctions : Form
    {
        private Converter _converter;

        internal InternalFunctions(Converter converter)
        {
            InitializeComponent();
            _converter = converter;
            buttonInsertTestBookings.Click += new EventHandler(ButtonInsertTestBookings_Click);
        }

        private void ButtonInsertTestBookings_Click(object sender, EventArgs e)
        {
            SqlConnection sqlConnection = _converter.SQLCommunicator.GetConnection();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                sqlConnection.Open();
                _converter.SQLCommunicator.InsertTestBookings(sqlConnection, textBoxExportID.Text.Trim());
                MessageBox.Show("Die Testbuchungen wurden für die Export-ID " + textBoxExportID.Text.Trim() + " eingefügt.", this.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Testbuchungen konnten nicht eingefügt werden:" + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlConnection.Close();
                Cursor.Current = Cursors.Default;
            }
        }

        #region Windows Form Designer generated code

        internal System.Windows.Forms.Label labelExportID;
        internal System.Windows.Forms.TextBox textBoxExportID;
        internal System.Windows.Forms.Button buttonInsertTestBookings;
        internal System.Windows.Forms.Button buttonClose;

        private void InitializeComponent()
        {
            this.labelExportID = new System.Windows.Forms.Label();
            this.textBoxExportID = new System.Windows.Forms.TextBox();
            this.buttonInsertTestBookings = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelExportID
            // 
            this.labelExportID.Location = new System.Drawing.Point(12, 18);
            this.labelExportID.Name = "labelExportID";
            this.labelExportID.Size = new System.Drawing.Size(70, 15);
            this.labelExportID.TabIndex = 0;
            this.labelExportID.Text = "Export-ID:";
            // 
            // textBoxExportID
            // 
            this.textBoxExportID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxExportID.Location = new System.Drawing.Point(88, 15);
            this.textBoxExportID.Name = "textBoxExportID";
            this.textBoxExportID.Size = new System.Drawing.Size(180, 23);
            this.textBoxExportID.TabIndex = 1;
            // 
            // buttonInsertTestBookings
            // 
            this.buttonInsertTestBookings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInsertTestBookings.Location = new System.Drawing.Point(88, 50);
            this.buttonInsertTestBookings.Name = "buttonInsertTestBookings";
            this.buttonInsertTestBookings.Size = new System.Drawing.Size(180, 30);
            this.buttonInsertTestBookings.TabIndex = 2;
            this.buttonInsertTestBookings.Text = "Testbuchungen einfügen";
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Location = new System.Drawing.Point(185, 95);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(83, 30);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Schließen";
            // 
            // InternalFunctions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(284, 137);
            this.Controls.Add(this.labelExportID);
            this.Controls.Add(this.textBoxExportID);
            this.Controls.Add(this.buttonInsertTestBookings);
            this.Controls.Add(this.buttonClose);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InternalFunctions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ELODatevCommunicator - Interner Bereich";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
