/*
 * Shows the licence status text from Converter.Licencing.CheckLicence in a read-only dialog. The
 * text is fetched when the form is first shown, not when it is constructed.
 */
using System;
using System.Windows.Forms;

namespace Ixnovia.Application.ELODatevCommunicator
{
    public partial class LicenceInfo : Form
    {
        #region constuctors

        internal LicenceInfo(Converter converter)
        {
            InitializeComponent();
            this.Converter = converter;
            this.Shown += this.LicenceInfo_Shown;
        }

        #endregion

        #region "Properites"

        Converter Converter { get; set; }

        #endregion

        #region "Ereignis-Prozeduren"

        /// <summary>
        /// Running the check here, rather than in the constructor, lets the dialog appear first.
        /// Each check runs a full validation, which may include the web call.
        /// </summary>
        private void LicenceInfo_Shown(object sender, System.EventArgs e)
        {
            this.CenterToScreen();
            this.textBoxLicenceInfo.Text = this.Converter.Licencing.CheckLicence();
        }

        #endregion

       
    }
}
