/*
 * Lets the user edit the settings row held by the converter's Settings object: each top-level
 * TextBox and CheckBox is bound to the column named by its control name without the "textBox" or
 * "checkBox" prefix. Bound text boxes get a Validating handler that calls Settings.Validate and
 * marks faulty fields through one shared ErrorProvider, but only while _doValidates is set, which
 * happens once the form is visible. Ok commits pending input, accepts the row changes and saves
 * through the converter, while Cancel rejects them. SetDataBindings must run before
 * AddEventHandlers, because Validating is only attached to boxes that already have a binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Ixnovia.Strings.V1;
using ixnoviaSplashScreen;

namespace Ixnovia.Application.ELODatevCommunicator
{
    internal class SettingsForm : Form
    {
        /// <summary>
        /// Supplies the settings, the messenger entries, the connection tests and Save; shared by
        /// every handler.
        /// </summary>
        private Converter _converter;
        /// <summary>
        /// Same object as the converter's Settings; its SettingsRow is the data source for all
        /// bindings and the row accepted or rejected on closing.
        /// </summary>
        private Settings _settings;
        /// <summary>
        /// One provider for all fields, so Settings.Validate can set or clear the error icon next
        /// to any text box.
        /// </summary>
        private ErrorProvider _errorProvider;
        /// <summary>
        /// Set by the first Shown or VisibleChanged event, so that first event does not enable
        /// validation.
        /// </summary>
        private bool _hasShown;
        /// <summary>
        /// Gate for TextBox_Validating; false until the form is visible, and reset to false before
        /// Ok or Cancel close the form.
        /// </summary>
        private bool _doValidates;

        #region Windows Form Designer generated code

        /// <summary>
        /// Order matters: _settings has to be set before SetDataBindings reads its row, and the
        /// bindings have to exist before AddEventHandlers looks for them.
        /// </summary>
        internal SettingsForm(Converter converter)
        {
            //Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
            this.WindowState = FormWindowState.Maximized;

            //Die Converter-Klasse zuordnen
            _converter = converter;

            _settings = converter.Settings;
            this.Text = "ELODatevCommunicator - Einstellungen";
            // Lets the form see key presses before the focused control, so SettingsForm_KeyPress
            // receives them.
            KeyPreview = true;

            //Daten zuordnen
            SetDataBindings();

            //Event-Handler hinzufügen
            AddEventHandlers();

            // NeverBlink keeps the error icon steady instead of flashing.
            _errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        }

        private void SetDataBindings()
        {
            Global.Database.tabSettingsRow tabSettings;

            tabSettings = _settings.SettingsRow;

            // Only direct children of the form are visited, so controls inside a container would
            // stay unbound.
            foreach (Control c in Controls)
            {
                // Exact type comparison, so subclasses of TextBox are skipped.
                if (c.GetType() == typeof(TextBox))
                {
                    try
                    {
                        TextBox tb = c as TextBox;
                        // Clearing first keeps a repeated call from adding a second binding to the
                        // same property.
                        tb.DataBindings.Clear();
                        // The column name comes from the control name, e.g. textBoxProxyPort binds
                        // to "ProxyPort"; if Add throws, the exception is swallowed and the box
                        // stays unbound.
                        tb.DataBindings.Add("Text", tabSettings, tb.Name.Replace("textBox", ""));
                    }
                    catch (Exception)
                    { }
                    
                }
                if (c.GetType() == typeof(CheckBox))
                {
                    CheckBox cb = c as CheckBox;
                    cb.DataBindings.Clear();
                    // With OnPropertyChanged each click writes into the row at once; this call has
                    // no try block, so a name without a matching column throws out of the
                    // constructor.
                    cb.DataBindings.Add("Checked", tabSettings, cb.Name.Replace("checkBox", ""), false, DataSourceUpdateMode.OnPropertyChanged);

                }
            }
        }

        private void AddEventHandlers()
        {
            // Both events share one handler, which tells them apart only through _hasShown and
            // Visible.
            Shown += new EventHandler(SettingsForm_Shown_Or_VisibleChanged);
            VisibleChanged += new EventHandler(SettingsForm_Shown_Or_VisibleChanged);
            ToolStripButtonManual.Click += new EventHandler(ToolStripButtonManual_Click);
            ToolStripButtonInfo.Click += new EventHandler(ToolStripButtonInfo_Click);
            toolStripButtonShowLicence.Click += new EventHandler(ToolStripButtonShowLicence_Click);
            buttonTestSQLServerConnection.Click += new EventHandler(ButtonTestSQLServerConnection_Click);
            buttonTestDatevAPIBaseURL.Click += new EventHandler(ButtonTestDatevAPIBaseURL_Click);

            buttonOk.Click += new EventHandler(buttonOk_Click);
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            KeyPress += new KeyPressEventHandler(SettingsForm_KeyPress);

            //Validating-Event für TextBox-Steuerelemente, deren DataSource gleich Settings.TabSettings
            //ist, hinzufügen
            foreach (Control control in Controls)
            {
                if (control.GetType() == typeof(TextBox))
                {
                    TextBox textBox = control as TextBox;
                    // Only boxes bound in SetDataBindings are validated; unbound ones never get
                    // the handler.
                    if (textBox.DataBindings != null && textBox.DataBindings.Count > 0)
                    {
                        textBox.Validating += TextBox_Validating;
                    }
                }
            }
        }

        private void ToolStripButtonManual_Click(object sender, EventArgs e)
        {
            try
            {
                //Das Handbuch im Web aufrufen
                System.Diagnostics.Process.Start(Converter.MANUALURL);
            }
            catch (Exception ex)
            {
                // The exception text is passed as the argument of this messenger entry.
                _converter.Messenger[39].Show(ex.Message);
            }
        }

        private void SettingsForm_Shown_Or_VisibleChanged(object sender, EventArgs e)
        {
            bool isVisibilityChanged = false;
            // The first of the two events only records that the form appeared; any later one while
            // Visible is true enables validation and marks all current errors.
            if (!_hasShown)
            {
                _hasShown = true;
            }
            else
            {
                isVisibilityChanged = this.Visible;
            }
            if (isVisibilityChanged)
            {
                _doValidates = true;
                // Runs without message boxes, so all invalid fields get their error icon at once.
                SetErrors();
            }
        }

        private void ToolStripButtonInfo_Click(object sender, EventArgs e)
        {
            ShowSplash();
        }

        private void ToolStripButtonShowLicence_Click(object sender, EventArgs e)
        {
            LicenceInfo info = new LicenceInfo(_converter);
            // ShowDialog blocks until the licence window closes, so disposing right after is safe.
            info.ShowDialog();
            info.Dispose();
        }

        private void TextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool isValid = true;

            // Validation passes when it is switched off or there is no sender; only a failed check
            // cancels, which keeps the focus in that box and shows Validate's message.
            e.Cancel = false;
            if (!_doValidates)
            {
                isValid = false;
            }
            if (isValid)
            {
                if (sender == null)
                {
                    isValid = false;
                }
            }
            if (isValid)
            {
                TextBox textBox = sender as TextBox;
                if (!IsControlValid(textBox))
                {
                    e.Cancel = true;
                }
            }
        }

        private void ButtonTestDatevAPIBaseURL_Click(object sender, System.EventArgs e)
        {
            // Tests the values now in the text boxes, not the ones stored in the row; exactly "OK"
            // means success, any other string is shown as the reason.
            string message = _converter.TestDatevConnection(textBoxDatevAPIBaseURL.Text, textBoxDatevAPIUserName.Text, textBoxDatevAPIPassword.Text);
            if(message=="OK")
            {
                _converter.Messenger[32].Show(); //Die Verbindung konnte erfolgreich hergestellt werden.
            }
            else
            {
                _converter.Messenger[33].Show(message); //Die Verbindung konnte nicht hergestellt werden ({0}).               
            }
        }

        private void ButtonTestSQLServerConnection_Click(object sender, System.EventArgs e)
        {
            _converter.SQLCommunicator.TestConnection();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Switched off first so closing cannot be held up by an invalid field.
            _doValidates = false;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
            // Restores the row to the values of the last AcceptChanges, undoing everything the
            // bindings wrote while the dialog was open.
            _settings.SettingsRow.RejectChanges();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // With validation off every box passes, so ValidateChildren only serves to push the
            // text of the focused box into the row.
            _doValidates = false;
            this.ValidateChildren(); //Auch die Eingabe des Feldes, das noch den Fokus hat, in die Einstellungen übernehmen
            // Makes the edited values the new baseline that a later Cancel would return to, then
            // persists them.
            _settings.SettingsRow.AcceptChanges();
            _converter.Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void SettingsForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = false;
            // Character code 64 is '@'; marking it handled keeps it from being typed into the
            // focused box.
            if (e.KeyChar == Convert.ToChar(64)) //Imperator
            {
                e.Handled = true;
                ShowImperatorLogin();
            }
        }

        /// <summary>
        /// Returns false if any control in the collection fails; with no argument it checks the
        /// form's direct children, and non-text-boxes always count as valid.
        /// </summary>
        private bool SetErrors(Control.ControlCollection controls = null)
        {
            bool result = true;

            if (controls == null)
            {
                controls = Controls;
            }
            foreach (Control control in controls)
            {
                bool res = IsControlValid(control, false);
                if (!res)
                {
                    result = res;
                }
            }
            return result;
        }

        /// <summary>
        /// A text box is valid when Validate returns a result whose MessageID is -1; Validate also
        /// updates the error icon and, when showMessage is true, may show a message.
        /// </summary>
        private bool IsControlValid(Control control, bool showMessage = true)
        {
            bool isValid = true;
            bool doValidate = true;

            if (doValidate)
            {
                if (control.GetType() != typeof(TextBox))
                {
                    doValidate = false;
                }
            }
            if (doValidate)
            {
                if (_converter.Settings.Validate(control, _errorProvider, showMessage).MessageID != -1)
                {
                    isValid = false;
                }
            }

            return isValid;
        }

        private void ShowSplash()
        {
            //Splash-Infofenster anzeigen
            ixnoviaSplashScreen.ixnoviaSplashScreen splashscreen = new ixnoviaSplashScreen.ixnoviaSplashScreen(_converter);
        }

        private void ShowImperatorLogin()
        {
            //Eingabehilfe für Kennwort anzeigen
            oblaDor.dlgGetPassword imperatorLogin = new oblaDor.dlgGetPassword();
            imperatorLogin.Prompt = "Passwort interner Bereich:";
            bool showLoginDialog = true, showInternalSettings = false;

            // A wrong password shows a message and reopens the prompt; any result other than OK
            // leaves the loop without opening the internal settings.
            while (showLoginDialog)
            {
                showLoginDialog = false;
                imperatorLogin.ShowDialog();
                if (imperatorLogin.DialogResult == DialogResult.OK)
                {
                    if (imperatorLogin.Password != _converter.ImperatorPassword)
                    {
                        _converter.Messenger[35].Show();
                        showLoginDialog = true;
                    }
                    else
                    {
                        showInternalSettings = true;
                    } 
                }
            }
            // The prompt is closed and disposed before the internal dialog opens, so only one of
            // them is on screen.
            imperatorLogin.Close();
            imperatorLogin.Dispose();
            if(showInternalSettings)
            {
                // Shown modally and disposed once it returns.
                GUI.InternalFunctions internalSettings = new GUI.InternalFunctions(_converter);
                internalSettings.ShowDialog();
                internalSettings.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only disposes the designer container when called from Dispose(), not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich.
        //Sie kann mit dem Windows Form-Designer modifiziert werden. 
        //Verwenden Sie nicht den Code-Editor zur Bearbeitung.
        internal System.Windows.Forms.TextBox textBoxProxyPassword;
        /// <summary>
        /// Field names carry the column names: renaming a bound text box or check box changes which
        /// settings column it reads and writes.
        /// </summary>
        internal System.Windows.Forms.TextBox textBoxProxyIP;
        internal System.Windows.Forms.TextBox textBoxProxyPort;
        internal System.Windows.Forms.TextBox textBoxProxyUserName;
        internal System.Windows.Forms.Label Label17;
        internal System.Windows.Forms.Label Label18;
        internal System.Windows.Forms.Label Label19;
        internal System.Windows.Forms.Label Label20;
        /// <summary>
        /// Its CausesValidation is false, so clicking it does not validate the focused box;
        /// together with _doValidates this keeps an invalid field from blocking Cancel.
        /// </summary>
        internal System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Also has CausesValidation false; buttonOk_Click runs ValidateChildren itself to commit
        /// the focused field.
        /// </summary>
        internal System.Windows.Forms.Button buttonOk;
        internal System.Windows.Forms.Button buttonTestSQLServerConnection;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.TextBox textBoxSQLServerDataBaseName;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.TextBox textBoxSQLServerPassword;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.TextBox textBoxSQLServerLogin;
        internal System.Windows.Forms.Label Label9;
        internal System.Windows.Forms.TextBox textBoxSQLServerName;
        internal System.Windows.Forms.Label Label8;
        internal System.Windows.Forms.TextBox textBoxMandantenNr;
        internal System.Windows.Forms.Label Label7;
        internal System.Windows.Forms.ToolStripButton ToolStripButtonInfo;
        internal System.Windows.Forms.ToolStripSeparator ToolStripSeparator1;
        internal System.Windows.Forms.ToolStripButton ToolStripButtonManual;
        internal System.Windows.Forms.TextBox textBoxDatevBeraterNr;
        internal System.Windows.Forms.ToolStrip ToolStripSettings;
        internal System.Windows.Forms.TextBox textBoxDatevAPIBaseURL;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.Button buttonTestDatevAPIBaseURL;
        internal System.Windows.Forms.TextBox textBoxDatevAPIUserName;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.TextBox textBoxDatevAPIPassword;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.TextBox textBoxWebServicesTimeout;
        internal System.Windows.Forms.Label label10;
        internal System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Label label13;
        internal System.Windows.Forms.Label label14;
        internal System.Windows.Forms.TextBox textBoxImpersonalAccountsLowerBound;
        internal System.Windows.Forms.Label label15;
        internal System.Windows.Forms.TextBox textBoxImpersonalAccountsUpperBound;
        private System.Windows.Forms.CheckBox checkBoxProvideCostCenters;
        internal System.Windows.Forms.Label label16;
        internal System.Windows.Forms.Label label21;
        internal System.Windows.Forms.TextBox textBoxCostSystemID;
        private System.Windows.Forms.CheckBox checkBoxProvideEZBExchangeRates;
        internal System.Windows.Forms.Label label22;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonShowLicence;
        private CheckBox checkBoxEstablishBookingsInDatev;
        internal Label label23;
        private Label label11;
        private Label label24;
        private Label label25;
        private CheckBox checkBoxLogK0Bookings;
        private CheckBox checkBoxExtendedLog;
        private CheckBox checkBoxDIFACompatible;
        internal TextBox textBoxDatevAPIPageSize;
        internal Label label26;
        /// <summary>
        /// Bound to the "DebtorsRanges" column and validated like the other bound text boxes.
        /// </summary>
        internal TextBox textBoxDebtorsRanges;
        internal TextBox textBoxCreditorsRanges;
        //Das System.ComponentModel.IContainer ist erforderlich
        //Hinweis: Der Container muss nicht unbedingt auf diese Weise definiert werden. Sie können ihn auch als freigegebene Variable in der Klasse definieren.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this layout code.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.textBoxProxyPassword = new System.Windows.Forms.TextBox();
            this.textBoxProxyIP = new System.Windows.Forms.TextBox();
            this.textBoxProxyPort = new System.Windows.Forms.TextBox();
            this.textBoxProxyUserName = new System.Windows.Forms.TextBox();
            this.Label17 = new System.Windows.Forms.Label();
            this.Label18 = new System.Windows.Forms.Label();
            this.Label19 = new System.Windows.Forms.Label();
            this.Label20 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.Label2 = new System.Windows.Forms.Label();
            this.textBoxSQLServerDataBaseName = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.textBoxSQLServerPassword = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.textBoxSQLServerLogin = new System.Windows.Forms.TextBox();
            this.Label9 = new System.Windows.Forms.Label();
            this.textBoxSQLServerName = new System.Windows.Forms.TextBox();
            this.Label8 = new System.Windows.Forms.Label();
            this.textBoxMandantenNr = new System.Windows.Forms.TextBox();
            this.Label7 = new System.Windows.Forms.Label();
            this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.textBoxDatevBeraterNr = new System.Windows.Forms.TextBox();
            this.ToolStripSettings = new System.Windows.Forms.ToolStrip();
            this.ToolStripButtonManual = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowLicence = new System.Windows.Forms.ToolStripButton();
            this.textBoxDatevAPIBaseURL = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxDatevAPIUserName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxDatevAPIPassword = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxWebServicesTimeout = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonTestDatevAPIBaseURL = new System.Windows.Forms.Button();
            this.buttonTestSQLServerConnection = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxImpersonalAccountsLowerBound = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxImpersonalAccountsUpperBound = new System.Windows.Forms.TextBox();
            this.checkBoxProvideCostCenters = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.textBoxCostSystemID = new System.Windows.Forms.TextBox();
            this.checkBoxProvideEZBExchangeRates = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.checkBoxEstablishBookingsInDatev = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.checkBoxLogK0Bookings = new System.Windows.Forms.CheckBox();
            this.checkBoxExtendedLog = new System.Windows.Forms.CheckBox();
            this.checkBoxDIFACompatible = new System.Windows.Forms.CheckBox();
            this.textBoxDatevAPIPageSize = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.textBoxDebtorsRanges = new System.Windows.Forms.TextBox();
            this.textBoxCreditorsRanges = new System.Windows.Forms.TextBox();
            this.ToolStripSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxProxyPassword
            // 
            this.textBoxProxyPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxProxyPassword.Location = new System.Drawing.Point(305, 296);
            this.textBoxProxyPassword.Name = "textBoxProxyPassword";
            this.textBoxProxyPassword.PasswordChar = '*';
            this.textBoxProxyPassword.Size = new System.Drawing.Size(231, 23);
            this.textBoxProxyPassword.TabIndex = 20;
            // 
            // textBoxProxyIP
            // 
            this.textBoxProxyIP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxProxyIP.Location = new System.Drawing.Point(305, 206);
            this.textBoxProxyIP.Name = "textBoxProxyIP";
            this.textBoxProxyIP.Size = new System.Drawing.Size(231, 23);
            this.textBoxProxyIP.TabIndex = 14;
            // 
            // textBoxProxyPort
            // 
            this.textBoxProxyPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxProxyPort.Location = new System.Drawing.Point(305, 236);
            this.textBoxProxyPort.Name = "textBoxProxyPort";
            this.textBoxProxyPort.Size = new System.Drawing.Size(101, 23);
            this.textBoxProxyPort.TabIndex = 16;
            this.textBoxProxyPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxProxyUserName
            // 
            this.textBoxProxyUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxProxyUserName.Location = new System.Drawing.Point(305, 266);
            this.textBoxProxyUserName.Name = "textBoxProxyUserName";
            this.textBoxProxyUserName.Size = new System.Drawing.Size(231, 23);
            this.textBoxProxyUserName.TabIndex = 18;
            // 
            // Label17
            // 
            this.Label17.Location = new System.Drawing.Point(66, 210);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(208, 15);
            this.Label17.TabIndex = 13;
            this.Label17.Text = "Proxy-Server:";
            this.Label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label18
            // 
            this.Label18.Location = new System.Drawing.Point(66, 239);
            this.Label18.Name = "Label18";
            this.Label18.Size = new System.Drawing.Size(208, 15);
            this.Label18.TabIndex = 15;
            this.Label18.Text = "Proxy-Server Port:";
            this.Label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label19
            // 
            this.Label19.Location = new System.Drawing.Point(66, 268);
            this.Label19.Name = "Label19";
            this.Label19.Size = new System.Drawing.Size(208, 15);
            this.Label19.TabIndex = 17;
            this.Label19.Text = "Proxy Benutzername:";
            this.Label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label20
            // 
            this.Label20.Location = new System.Drawing.Point(157, 295);
            this.Label20.Name = "Label20";
            this.Label20.Size = new System.Drawing.Size(117, 20);
            this.Label20.TabIndex = 19;
            this.Label20.Text = "Proxy Kennwort:";
            this.Label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonCancel
            // 
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(834, 698);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(83, 25);
            this.buttonCancel.TabIndex = 59;
            this.buttonCancel.Text = "Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.CausesValidation = false;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(745, 698);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(83, 25);
            this.buttonOk.TabIndex = 58;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(66, 170);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(208, 15);
            this.Label2.TabIndex = 10;
            this.Label2.Text = "SQL Server Datenbank-Name:";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxSQLServerDataBaseName
            // 
            this.textBoxSQLServerDataBaseName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSQLServerDataBaseName.Location = new System.Drawing.Point(305, 170);
            this.textBoxSQLServerDataBaseName.Name = "textBoxSQLServerDataBaseName";
            this.textBoxSQLServerDataBaseName.Size = new System.Drawing.Size(231, 23);
            this.textBoxSQLServerDataBaseName.TabIndex = 11;
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(134, 144);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(140, 15);
            this.Label1.TabIndex = 8;
            this.Label1.Text = "SQL Server Kennwort:";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxSQLServerPassword
            // 
            this.textBoxSQLServerPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSQLServerPassword.Location = new System.Drawing.Point(305, 140);
            this.textBoxSQLServerPassword.Name = "textBoxSQLServerPassword";
            this.textBoxSQLServerPassword.PasswordChar = '*';
            this.textBoxSQLServerPassword.Size = new System.Drawing.Size(231, 23);
            this.textBoxSQLServerPassword.TabIndex = 9;
            // 
            // Label3
            // 
            this.Label3.Location = new System.Drawing.Point(66, 111);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(208, 15);
            this.Label3.TabIndex = 6;
            this.Label3.Text = "SQL Server Anmeldename:";
            this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxSQLServerLogin
            // 
            this.textBoxSQLServerLogin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSQLServerLogin.Location = new System.Drawing.Point(305, 111);
            this.textBoxSQLServerLogin.Name = "textBoxSQLServerLogin";
            this.textBoxSQLServerLogin.Size = new System.Drawing.Size(231, 23);
            this.textBoxSQLServerLogin.TabIndex = 7;
            // 
            // Label9
            // 
            this.Label9.Location = new System.Drawing.Point(66, 82);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(208, 15);
            this.Label9.TabIndex = 4;
            this.Label9.Text = "SQL Server-Name:";
            this.Label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxSQLServerName
            // 
            this.textBoxSQLServerName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSQLServerName.Location = new System.Drawing.Point(305, 82);
            this.textBoxSQLServerName.Name = "textBoxSQLServerName";
            this.textBoxSQLServerName.Size = new System.Drawing.Size(231, 23);
            this.textBoxSQLServerName.TabIndex = 5;
            // 
            // Label8
            // 
            this.Label8.Location = new System.Drawing.Point(369, 51);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(103, 14);
            this.Label8.TabIndex = 2;
            this.Label8.Text = "Mandanten-Nr.:";
            this.Label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxMandantenNr
            // 
            this.textBoxMandantenNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxMandantenNr.Location = new System.Drawing.Point(478, 49);
            this.textBoxMandantenNr.Name = "textBoxMandantenNr";
            this.textBoxMandantenNr.Size = new System.Drawing.Size(58, 23);
            this.textBoxMandantenNr.TabIndex = 3;
            this.textBoxMandantenNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Label7
            // 
            this.Label7.Location = new System.Drawing.Point(66, 50);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(208, 15);
            this.Label7.TabIndex = 0;
            this.Label7.Text = "Datev-Berater-Nr.:";
            this.Label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ToolStripSeparator1
            // 
            this.ToolStripSeparator1.Name = "ToolStripSeparator1";
            this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 45);
            // 
            // textBoxDatevBeraterNr
            // 
            this.textBoxDatevBeraterNr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDatevBeraterNr.Location = new System.Drawing.Point(305, 50);
            this.textBoxDatevBeraterNr.Name = "textBoxDatevBeraterNr";
            this.textBoxDatevBeraterNr.Size = new System.Drawing.Size(58, 23);
            this.textBoxDatevBeraterNr.TabIndex = 1;
            this.textBoxDatevBeraterNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ToolStripSettings
            // 
            this.ToolStripSettings.AutoSize = false;
            this.ToolStripSettings.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ToolStripSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButtonManual,
            this.ToolStripSeparator1,
            this.ToolStripButtonInfo,
            this.toolStripSeparator2,
            this.toolStripButtonShowLicence});
            this.ToolStripSettings.Location = new System.Drawing.Point(0, 0);
            this.ToolStripSettings.Name = "ToolStripSettings";
            this.ToolStripSettings.Size = new System.Drawing.Size(936, 45);
            this.ToolStripSettings.TabIndex = 37;
            this.ToolStripSettings.Text = "ToolStrip1";
            // 
            // ToolStripButtonManual
            // 
            this.ToolStripButtonManual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonManual.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButtonManual.Image")));
            this.ToolStripButtonManual.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonManual.Name = "ToolStripButtonManual";
            this.ToolStripButtonManual.Size = new System.Drawing.Size(36, 42);
            this.ToolStripButtonManual.Text = "ToolStripButton1";
            this.ToolStripButtonManual.ToolTipText = "Handbuch anzeigen";
            // 
            // ToolStripButtonInfo
            // 
            this.ToolStripButtonInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonInfo.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButtonInfo.Image")));
            this.ToolStripButtonInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonInfo.Name = "ToolStripButtonInfo";
            this.ToolStripButtonInfo.Size = new System.Drawing.Size(36, 42);
            this.ToolStripButtonInfo.Text = "ToolStripButtonInfo";
            this.ToolStripButtonInfo.ToolTipText = "Zeigt den Namen und die Version des Programms an";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 45);
            // 
            // toolStripButtonShowLicence
            // 
            this.toolStripButtonShowLicence.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowLicence.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonShowLicence.Image")));
            this.toolStripButtonShowLicence.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonShowLicence.Name = "toolStripButtonShowLicence";
            this.toolStripButtonShowLicence.Size = new System.Drawing.Size(36, 42);
            this.toolStripButtonShowLicence.ToolTipText = "Zeigt die Lizenzinformationen an";
            // 
            // textBoxDatevAPIBaseURL
            // 
            this.textBoxDatevAPIBaseURL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDatevAPIBaseURL.Location = new System.Drawing.Point(305, 367);
            this.textBoxDatevAPIBaseURL.Name = "textBoxDatevAPIBaseURL";
            this.textBoxDatevAPIBaseURL.Size = new System.Drawing.Size(380, 23);
            this.textBoxDatevAPIBaseURL.TabIndex = 26;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(66, 370);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(208, 15);
            this.label4.TabIndex = 25;
            this.label4.Text = "Datev-Connect Basis-URL.:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDatevAPIUserName
            // 
            this.textBoxDatevAPIUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDatevAPIUserName.Location = new System.Drawing.Point(305, 398);
            this.textBoxDatevAPIUserName.Name = "textBoxDatevAPIUserName";
            this.textBoxDatevAPIUserName.Size = new System.Drawing.Size(380, 23);
            this.textBoxDatevAPIUserName.TabIndex = 28;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(66, 400);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(208, 15);
            this.label5.TabIndex = 27;
            this.label5.Text = "Datev-Connect Anmelde-Name:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDatevAPIPassword
            // 
            this.textBoxDatevAPIPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDatevAPIPassword.Location = new System.Drawing.Point(305, 428);
            this.textBoxDatevAPIPassword.Name = "textBoxDatevAPIPassword";
            this.textBoxDatevAPIPassword.PasswordChar = '*';
            this.textBoxDatevAPIPassword.Size = new System.Drawing.Size(380, 23);
            this.textBoxDatevAPIPassword.TabIndex = 30;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(66, 431);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(208, 15);
            this.label6.TabIndex = 29;
            this.label6.Text = "Datev-Connect Passwort:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxWebServicesTimeout
            // 
            this.textBoxWebServicesTimeout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxWebServicesTimeout.Location = new System.Drawing.Point(305, 330);
            this.textBoxWebServicesTimeout.Name = "textBoxWebServicesTimeout";
            this.textBoxWebServicesTimeout.Size = new System.Drawing.Size(55, 23);
            this.textBoxWebServicesTimeout.TabIndex = 22;
            this.textBoxWebServicesTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(66, 332);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(208, 15);
            this.label10.TabIndex = 21;
            this.label10.Text = "Timeout f. ixnovia-Webservices in Sek.";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTestDatevAPIBaseURL
            // 
            this.buttonTestDatevAPIBaseURL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTestDatevAPIBaseURL.Image = global::Ixnovia.Application.ELODatevCommunicator.Properties.Resources.Assistent_32;
            this.buttonTestDatevAPIBaseURL.Location = new System.Drawing.Point(693, 429);
            this.buttonTestDatevAPIBaseURL.Name = "buttonTestDatevAPIBaseURL";
            this.buttonTestDatevAPIBaseURL.Size = new System.Drawing.Size(47, 25);
            this.buttonTestDatevAPIBaseURL.TabIndex = 31;
            this.buttonTestDatevAPIBaseURL.UseVisualStyleBackColor = true;
            // 
            // buttonTestSQLServerConnection
            // 
            this.buttonTestSQLServerConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonTestSQLServerConnection.Image = global::Ixnovia.Application.ELODatevCommunicator.Properties.Resources.Assistent_32;
            this.buttonTestSQLServerConnection.Location = new System.Drawing.Point(542, 168);
            this.buttonTestSQLServerConnection.Name = "buttonTestSQLServerConnection";
            this.buttonTestSQLServerConnection.Size = new System.Drawing.Size(47, 25);
            this.buttonTestSQLServerConnection.TabIndex = 12;
            this.buttonTestSQLServerConnection.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(66, 462);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(208, 15);
            this.label12.TabIndex = 32;
            this.label12.Text = "Debitoren bereitstellen von bis:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(69, 497);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(205, 15);
            this.label13.TabIndex = 36;
            this.label13.Text = "Kreditoren bereitstellen von bis:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(66, 534);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(208, 15);
            this.label14.TabIndex = 40;
            this.label14.Text = "Sachkonten bereitstellen von:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxImpersonalAccountsLowerBound
            // 
            this.textBoxImpersonalAccountsLowerBound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxImpersonalAccountsLowerBound.Location = new System.Drawing.Point(305, 532);
            this.textBoxImpersonalAccountsLowerBound.Name = "textBoxImpersonalAccountsLowerBound";
            this.textBoxImpersonalAccountsLowerBound.Size = new System.Drawing.Size(58, 23);
            this.textBoxImpersonalAccountsLowerBound.TabIndex = 41;
            this.textBoxImpersonalAccountsLowerBound.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(371, 534);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 15);
            this.label15.TabIndex = 42;
            this.label15.Text = "bis:";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxImpersonalAccountsUpperBound
            // 
            this.textBoxImpersonalAccountsUpperBound.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxImpersonalAccountsUpperBound.Location = new System.Drawing.Point(409, 532);
            this.textBoxImpersonalAccountsUpperBound.Name = "textBoxImpersonalAccountsUpperBound";
            this.textBoxImpersonalAccountsUpperBound.Size = new System.Drawing.Size(58, 23);
            this.textBoxImpersonalAccountsUpperBound.TabIndex = 43;
            this.textBoxImpersonalAccountsUpperBound.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBoxProvideCostCenters
            // 
            this.checkBoxProvideCostCenters.AutoSize = true;
            this.checkBoxProvideCostCenters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxProvideCostCenters.Location = new System.Drawing.Point(305, 567);
            this.checkBoxProvideCostCenters.Name = "checkBoxProvideCostCenters";
            this.checkBoxProvideCostCenters.Size = new System.Drawing.Size(12, 11);
            this.checkBoxProvideCostCenters.TabIndex = 45;
            this.checkBoxProvideCostCenters.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(125, 563);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(149, 15);
            this.label16.TabIndex = 44;
            this.label16.Text = "Kostenstellen bereitstellen:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(125, 590);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(149, 15);
            this.label21.TabIndex = 46;
            this.label21.Text = "Kostenstellen-System-Nr.:";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxCostSystemID
            // 
            this.textBoxCostSystemID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCostSystemID.Location = new System.Drawing.Point(305, 588);
            this.textBoxCostSystemID.Name = "textBoxCostSystemID";
            this.textBoxCostSystemID.Size = new System.Drawing.Size(58, 23);
            this.textBoxCostSystemID.TabIndex = 47;
            this.textBoxCostSystemID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBoxProvideEZBExchangeRates
            // 
            this.checkBoxProvideEZBExchangeRates.AutoSize = true;
            this.checkBoxProvideEZBExchangeRates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxProvideEZBExchangeRates.Location = new System.Drawing.Point(305, 627);
            this.checkBoxProvideEZBExchangeRates.Name = "checkBoxProvideEZBExchangeRates";
            this.checkBoxProvideEZBExchangeRates.Size = new System.Drawing.Size(12, 11);
            this.checkBoxProvideEZBExchangeRates.TabIndex = 49;
            this.checkBoxProvideEZBExchangeRates.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(50, 623);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(224, 15);
            this.label22.TabIndex = 48;
            this.label22.Text = "EZB Umrechnungskurse bereitstellen:";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxEstablishBookingsInDatev
            // 
            this.checkBoxEstablishBookingsInDatev.AutoSize = true;
            this.checkBoxEstablishBookingsInDatev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxEstablishBookingsInDatev.Location = new System.Drawing.Point(305, 650);
            this.checkBoxEstablishBookingsInDatev.Name = "checkBoxEstablishBookingsInDatev";
            this.checkBoxEstablishBookingsInDatev.Size = new System.Drawing.Size(12, 11);
            this.checkBoxEstablishBookingsInDatev.TabIndex = 53;
            this.checkBoxEstablishBookingsInDatev.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(48, 646);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(224, 15);
            this.label23.TabIndex = 52;
            this.label23.Text = "Buchungen in Datev festschreiben:";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(30, 669);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(242, 15);
            this.label11.TabIndex = 56;
            this.label11.Text = "Buchungen in Kontenklasse 0 protokollieren:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(369, 646);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(99, 15);
            this.label24.TabIndex = 54;
            this.label24.Text = "DIFA-kompatibel:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(358, 623);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(114, 15);
            this.label25.TabIndex = 50;
            this.label25.Text = "Erweitertes Logging:";
            // 
            // checkBoxLogK0Bookings
            // 
            this.checkBoxLogK0Bookings.AutoSize = true;
            this.checkBoxLogK0Bookings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxLogK0Bookings.Location = new System.Drawing.Point(305, 671);
            this.checkBoxLogK0Bookings.Name = "checkBoxLogK0Bookings";
            this.checkBoxLogK0Bookings.Size = new System.Drawing.Size(12, 11);
            this.checkBoxLogK0Bookings.TabIndex = 57;
            this.checkBoxLogK0Bookings.UseVisualStyleBackColor = true;
            // 
            // checkBoxExtendedLog
            // 
            this.checkBoxExtendedLog.AutoSize = true;
            this.checkBoxExtendedLog.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxExtendedLog.Location = new System.Drawing.Point(496, 627);
            this.checkBoxExtendedLog.Name = "checkBoxExtendedLog";
            this.checkBoxExtendedLog.Size = new System.Drawing.Size(12, 11);
            this.checkBoxExtendedLog.TabIndex = 51;
            this.checkBoxExtendedLog.UseVisualStyleBackColor = true;
            // 
            // checkBoxDIFACompatible
            // 
            this.checkBoxDIFACompatible.AutoSize = true;
            this.checkBoxDIFACompatible.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.checkBoxDIFACompatible.Location = new System.Drawing.Point(496, 650);
            this.checkBoxDIFACompatible.Name = "checkBoxDIFACompatible";
            this.checkBoxDIFACompatible.Size = new System.Drawing.Size(12, 11);
            this.checkBoxDIFACompatible.TabIndex = 55;
            this.checkBoxDIFACompatible.UseVisualStyleBackColor = true;
            // 
            // textBoxDatevAPIPageSize
            // 
            this.textBoxDatevAPIPageSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDatevAPIPageSize.Location = new System.Drawing.Point(481, 330);
            this.textBoxDatevAPIPageSize.Name = "textBoxDatevAPIPageSize";
            this.textBoxDatevAPIPageSize.Size = new System.Drawing.Size(55, 23);
            this.textBoxDatevAPIPageSize.TabIndex = 24;
            this.textBoxDatevAPIPageSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(383, 329);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(89, 21);
            this.label26.TabIndex = 23;
            this.label26.Text = "API-PageSize:";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxDebtorsRanges
            // 
            this.textBoxDebtorsRanges.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxDebtorsRanges.Location = new System.Drawing.Point(305, 463);
            this.textBoxDebtorsRanges.Name = "textBoxDebtorsRanges";
            this.textBoxDebtorsRanges.Size = new System.Drawing.Size(231, 23);
            this.textBoxDebtorsRanges.TabIndex = 33;
            // 
            // textBoxCreditorsRanges
            // 
            this.textBoxCreditorsRanges.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxCreditorsRanges.Location = new System.Drawing.Point(305, 495);
            this.textBoxCreditorsRanges.Name = "textBoxCreditorsRanges";
            this.textBoxCreditorsRanges.Size = new System.Drawing.Size(231, 23);
            this.textBoxCreditorsRanges.TabIndex = 37;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(936, 734);
            this.Controls.Add(this.textBoxCreditorsRanges);
            this.Controls.Add(this.textBoxDebtorsRanges);
            this.Controls.Add(this.textBoxDatevAPIPageSize);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.checkBoxDIFACompatible);
            this.Controls.Add(this.checkBoxExtendedLog);
            this.Controls.Add(this.checkBoxLogK0Bookings);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.checkBoxEstablishBookingsInDatev);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.checkBoxProvideEZBExchangeRates);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.textBoxCostSystemID);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.checkBoxProvideCostCenters);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.textBoxImpersonalAccountsUpperBound);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.textBoxImpersonalAccountsLowerBound);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBoxWebServicesTimeout);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.textBoxDatevAPIPassword);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxDatevAPIUserName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonTestDatevAPIBaseURL);
            this.Controls.Add(this.textBoxDatevAPIBaseURL);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxProxyPassword);
            this.Controls.Add(this.textBoxProxyIP);
            this.Controls.Add(this.textBoxProxyPort);
            this.Controls.Add(this.textBoxProxyUserName);
            this.Controls.Add(this.Label17);
            this.Controls.Add(this.Label18);
            this.Controls.Add(this.Label19);
            this.Controls.Add(this.Label20);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonTestSQLServerConnection);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.textBoxSQLServerDataBaseName);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.textBoxSQLServerPassword);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.textBoxSQLServerLogin);
            this.Controls.Add(this.Label9);
            this.Controls.Add(this.textBoxSQLServerName);
            this.Controls.Add(this.Label8);
            this.Controls.Add(this.textBoxMandantenNr);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.textBoxDatevBeraterNr);
            this.Controls.Add(this.ToolStripSettings);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SettingsForm";
            this.Text = "Form1";
            this.ToolStripSettings.ResumeLayout(false);
            this.ToolStripSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
