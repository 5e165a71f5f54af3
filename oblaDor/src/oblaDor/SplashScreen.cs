using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace oblaDor
{
    [DesignerGenerated()]
    [Obsolete("New method SplashForm in Ixnovia.GUI.SplashScreen")]
    public class SplashScreen : Form
    {
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            lblAdress = new Label();
            lblSerialNo = new Label();
            lblDataBaseVersion = new Label();
            lblProgVersion = new Label();
            lblProgName = new Label();
            lblLicenceInfo = new Label();
            SuspendLayout();
            // 
            // lblAdress
            // 
            lblAdress.AutoSize = true;
            lblAdress.BackColor = Color.Transparent;
            lblAdress.Font = new Font("Arial", 8f);
            lblAdress.ForeColor = Color.Black;
            lblAdress.Location = new Point(12, 361);
            lblAdress.Name = "lblAdress";
            lblAdress.Size = new Size(0, 14);
            lblAdress.TabIndex = 11;
            // 
            // lblSerialNo
            // 
            lblSerialNo.Anchor = AnchorStyles.Left;
            lblSerialNo.AutoSize = true;
            lblSerialNo.BackColor = Color.Transparent;
            lblSerialNo.Font = new Font("Arial", 24f, FontStyle.Bold);
            lblSerialNo.ForeColor = Color.FromArgb(129, 20, 29);
            lblSerialNo.Location = new Point(8, 252);
            lblSerialNo.Name = "lblSerialNo";
            lblSerialNo.Size = new Size(0, 37);
            lblSerialNo.TabIndex = 10;
            // 
            // lblDataBaseVersion
            // 
            lblDataBaseVersion.AutoSize = true;
            lblDataBaseVersion.BackColor = Color.Transparent;
            lblDataBaseVersion.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblDataBaseVersion.ForeColor = Color.Gray;
            lblDataBaseVersion.Location = new Point(12, 329);
            lblDataBaseVersion.Name = "lblDataBaseVersion";
            lblDataBaseVersion.Size = new Size(0, 16);
            lblDataBaseVersion.TabIndex = 9;
            // 
            // lblProgVersion
            // 
            lblProgVersion.AutoSize = true;
            lblProgVersion.BackColor = Color.Transparent;
            lblProgVersion.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblProgVersion.ForeColor = Color.Gray;
            lblProgVersion.Location = new Point(12, 303);
            lblProgVersion.Name = "lblProgVersion";
            lblProgVersion.Size = new Size(0, 16);
            lblProgVersion.TabIndex = 8;
            // 
            // lblProgName
            // 
            lblProgName.AutoEllipsis = true;
            lblProgName.AutoSize = true;
            lblProgName.BackColor = Color.Transparent;
            lblProgName.Font = new Font("Arial", 24f, FontStyle.Bold);
            lblProgName.ForeColor = Color.FromArgb(128, 29, 20);
            lblProgName.Location = new Point(8, 209);
            lblProgName.Name = "lblProgName";
            lblProgName.Size = new Size(0, 37);
            lblProgName.TabIndex = 7;
            // 
            // lblLicenceInfo
            // 
            lblLicenceInfo.AutoSize = true;
            lblLicenceInfo.BackColor = Color.Transparent;
            lblLicenceInfo.Font = new Font("Arial", 8f);
            lblLicenceInfo.ForeColor = Color.Black;
            lblLicenceInfo.Location = new Point(266, 361);
            lblLicenceInfo.Name = "lblLicenceInfo";
            lblLicenceInfo.Size = new Size(0, 14);
            lblLicenceInfo.TabIndex = 12;
            // 
            // SplashScreen
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            BackgroundImage = My.Resources.Resources.ixnovia_SplashScreen1;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(722, 622);
            Controls.Add(lblLicenceInfo);
            Controls.Add(lblAdress);
            Controls.Add(lblSerialNo);
            Controls.Add(lblDataBaseVersion);
            Controls.Add(lblProgVersion);
            Controls.Add(lblProgName);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SplashScreen";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Programminformation";
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }

        [AccessedThroughProperty("lblAdress")]
        private Label _lblAdress;
        [AccessedThroughProperty("lblSerialNo")]
        private Label _lblSerialNo;
        [AccessedThroughProperty("lblDataBaseVersion")]
        private Label _lblDataBaseVersion;
        [AccessedThroughProperty("lblProgVersion")]
        private Label _lblProgVersion;
        [AccessedThroughProperty("lblProgName")]
        private Label _lblProgName;
        [AccessedThroughProperty("lblLicenceInfo")]
        private Label _lblLicenceInfo;

        internal virtual Label lblAdress
        {
            get
            {
                return _lblAdress;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblAdress = value;
            }
        }

        private System.ComponentModel.IContainer components;
        internal virtual Label lblSerialNo
        {
            get
            {
                return _lblSerialNo;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblSerialNo = value;
            }
        }

        internal virtual Label lblDataBaseVersion
        {
            get
            {
                return _lblDataBaseVersion;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblDataBaseVersion = value;
            }
        }

        internal virtual Label lblProgVersion
        {
            get
            {
                return _lblProgVersion;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblProgVersion = value;
            }
        }

        internal virtual Label lblProgName
        {
            get
            {
                return _lblProgName;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblProgName = value;
            }
        }

        internal virtual Label lblLicenceInfo
        {
            get
            {
                return _lblLicenceInfo;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblLicenceInfo = value;
            }
        }

        public SplashScreen(string ProductName, string SerialNo, string ProgramVersion, string DataBaseVersion, string ReleaseInfo, string LicenceInfo, int AutoCloseSeconds)
        {
            FormClosing += new FormClosingEventHandler(SplashScreen_FormClosing);
            KeyDown += new KeyEventHandler(FrmSplashScreen_KeyDown);
            MouseDown += new MouseEventHandler(FrmSplashScreen_MouseDown);
            Shown += new EventHandler(FrmSplashScreen_Shown);
            MyProductName = "";
            MySerialNo = "";
            MyDataBaseVersion = "";
            MyProgVersion = "";
            MyAutoCloseSeconds = 0;
            MyLicenceinfo = "";
            fCloseNow = false;
            MyTimer = new System.Timers.Timer();
            InitializeComponent();
            MyProductName = ProductName;
            MyProgVersion = ProgramVersion;
            MySerialNo = SerialNo;
            MyDataBaseVersion = DataBaseVersion;
            MyLicenceinfo = LicenceInfo;
            if (MyProgVersion.Trim().Length == 0)
            {
                var version = My.MyProject.Application.Info.Version;
                MyProgVersion = version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString();
                if (ReleaseInfo.Trim().Length > 0)
                    MyProgVersion = MyProgVersion + " - " + ReleaseInfo;
            }

            MyAutoCloseSeconds = AutoCloseSeconds;
            CenterToScreen();
        }

        private void SplashScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            MyTimer.Dispose();
        }

        private void FrmSplashScreen_KeyDown(object sender, KeyEventArgs e)
        {
            Close();
        }

        private void FrmSplashScreen_MouseDown(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void FrmSplashScreen_Shown(object sender, EventArgs e)
        {
            string strAdress = "Musterfirma Softwarehaus AG" + "\r\n" + "Musterweg 1" + "\r\n" + "12345 Musterstadt" + "\r\n" + "\r\n" + "Telefon: 0000 / 000 000 - 00" + "\r\n" + "Telefax: 0000 / 000 000 - 01" + "\r\n" + "\r\n" + "EMail: info@musterfirma.example" + "\r\n" + "www.musterfirma.example";
            lblAdress.Text = strAdress;
            lblProgName.Text = MyProductName;
            lblSerialNo.Text = MySerialNo;
            lblProgVersion.Text = "Programm - Version: " + MyProgVersion;
            if (Operators.CompareString(MyDataBaseVersion, "", false) == 0)
            {
                lblDataBaseVersion.Visible = false;
            }
            else
            {
                lblDataBaseVersion.Visible = true;
                lblDataBaseVersion.Text = "Datenbank-Version:  " + MyDataBaseVersion;
            }

            int iHeightDelta = lblProgName.Height - 37;
            if (iHeightDelta > 0)
            {
                lblProgName.Location = new Point(lblProgName.Location.X, lblProgName.Location.Y + iHeightDelta);
                lblSerialNo.Location = new Point(lblProgName.Location.X, lblSerialNo.Location.Y + iHeightDelta);
                lblProgVersion.Location = new Point(lblProgName.Location.X, lblProgVersion.Location.Y + iHeightDelta);
                lblDataBaseVersion.Location = new Point(lblProgName.Location.X, lblDataBaseVersion.Location.Y + iHeightDelta);
                lblAdress.Location = new Point(lblProgName.Location.X, lblAdress.Location.Y + iHeightDelta);
                lblLicenceInfo.Location = new Point(lblProgName.Location.X, lblLicenceInfo.Location.Y + iHeightDelta);
                Height = 638;
            }

            lblLicenceInfo.Visible = false;
            if (MyLicenceinfo.Length > 0)
            {
                lblLicenceInfo.Visible = true;
                lblLicenceInfo.Text = MyLicenceinfo;
                Refresh();
            }

            if (MyAutoCloseSeconds != 0)
            {
                MyTimer.Enabled = false;
                MyTimer.BeginInit();
                MyTimer.Interval = MyAutoCloseSeconds * 1000;
                MyTimer.EndInit();
                MyTimer.AutoReset = true;
                MyTimer.Enabled = true;
                fCloseNow = false;
                while (!fCloseNow)
                {
                    lblProgName.Refresh();
                    lblProgVersion.Refresh();
                    lblSerialNo.Refresh();
                    lblDataBaseVersion.Refresh();
                    lblAdress.Refresh();
                }

                Close();
            }
        }

        private string MyProductName;
        private string MySerialNo;
        private string MyDataBaseVersion;
        private string MyProgVersion;
        private int MyAutoCloseSeconds;
        private string MyLicenceinfo;
        private bool fCloseNow;
        [AccessedThroughProperty("MyTimer")]
        private System.Timers.Timer _MyTimer;

        private System.Timers.Timer MyTimer
        {
            get
            {
                return _MyTimer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var eventHandler = new System.Timers.ElapsedEventHandler(MyTimer_Elapsed);
                if (_MyTimer != null)
                {
                    _MyTimer.Elapsed -= eventHandler;
                }

                _MyTimer = value;
                if (_MyTimer != null)
                {
                    _MyTimer.Elapsed += eventHandler;
                }
            }
        }

        private void MyTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            MyTimer.Enabled = false;
            fCloseNow = true;
        }
    }
}
