/*
 * Finds the licence and bridging files, validates them, and turns the outcome into a German status
 * text. The constructor reads the files at once and stores the customer data, the bridging code
 * and a damage flag. CheckLicence calls Validate, which accepts an unexpired bridging code first
 * and otherwise asks Converter.WebServices to authenticate the customer. Validate signals each
 * failure as its own exception type, and CheckLicence maps each type to a message. The properties
 * are shared state: ReadLicFile sets them, Validate reads them, and Validate overwrites the
 * validity flags and the web-derived values on every call.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using Ixnovia.Strings;

namespace Ixnovia.Application.ELODatevCommunicator
{
    class Licencing
    {
        /// <summary>
        /// Converter must be assigned before ReadLicFile runs, because the second search location
        /// comes from Converter.DataPath. The defaults leave CustomerNo at 0 when no licence file
        /// is found.
        /// </summary>
        internal Licencing(Converter converter)
        {
            this.Converter = converter;
            CustomerName = "";
            CustomerNo = 0;
            LicenceBridgingCode = "";
            LicFileIsDamaged = false;
            CurrentServerDateTime = new DateTime();
            this.LicenceIsValid = false;
            this.LicenceIsBridged = false;
            ReadLicFile();
        }

        /// <summary>
        /// Both names are searched first in the application base directory and then in the data
        /// path.
        /// </summary>
        const string LICFILENAME = "ELODatevCommunicator.LIC";
        const string LICBRIDGEFILENAME = "ELODatevCommunicatorBridge.LIC";

        #region "Eigenschaften"

        internal Converter Converter { get; private set; }

        internal  bool LicenceIsValid
        {
            get;
            private set;
        }

        internal bool LicenceIsBridged
        {
            get;
            private set;
        }

        /// <summary>
        /// Set only when an exception interrupts reading. Validate uses it to tell a damaged file
        /// from an absent one when no positive customer number was read.
        /// </summary>
        internal bool LicFileIsDamaged
        {
            get;
            private set;
        }

        internal string CustomerName
        {
            get;
            private set;
        }

        internal int CustomerNo
        {
            get;
            private set;
        }

        internal string LicenceBridgingCode
        {
            get;
            private set;
        }

        internal DateTime CurrentServerDateTime
        {
            get;
            private set;
        }

        /// <summary>
        /// This and the following properties copy the last web authentication response. They stay
        /// at their defaults until a validation actually reaches the web service.
        /// </summary>
        internal string CurrentProductVersion
        {
            get;
            private set;
        }

        internal DateTime CurrentProductVersionDate
        {
            get;
            private set;
        }

        internal bool UpdateIsPossible
        {
            get;
            private set;
        }

        internal string LastSupportedProductVersion
        {
            get;
            private set;
        }

        internal DateTime LastSupportedProductVersionDate
        {
            get;
            private set;
        }

        internal bool UpdateIsNecessary
        {
            get;
            private set;
        }

        internal bool UpdateIsImpossible
        {
            get;
            private set;
        }

        #endregion



        #region "Functions"

        /// <summary>
        /// Every exception from Validate is caught and turned into a message, so callers always get
        /// text back. Bridged licences show the expiry to the minute, web-validated ones only the
        /// date.
        /// </summary>
        internal string CheckLicence()
        {
            string retVal = "";
            try
            {
                LicenceValidateResult validateResult = this.Validate();
                if (!this.LicenceIsValid)
                {
                    retVal = "Lizenz ungültig!";
                }
                else
                {
                    if (this.LicenceIsBridged)
                    {
                        retVal = "Lizenz wurde überbrückt."
                        + System.Environment.NewLine + "Überbrückungscode gültig bis: " + validateResult.LimitDate.ToString("dd.MM.yyyy HH:mm");
                    }
                    else
                    {
                        retVal = "Lizenz gültig!" + System.Environment.NewLine + "Gültig bis:  "
                        + validateResult.LimitDate.ToString("dd.MM.yyyy");
                    }
                }
            }
            catch (NoLicInfoAvailableException)
            {
                retVal = "Keine Lizenzinformationen vorhanden!";
            }
            catch (Ixnovia.Application.ELODatevCommunicator.WebAuthentificationException ex)
            {
                retVal = "Der Ixnovia-Webservice für die Lizenzprüfung hat einen Fehler verursacht:" + System.Environment.NewLine + ex.Message;
            }
            catch (Ixnovia.Application.ELODatevCommunicator.UnknownCustomerException)
            {
                retVal = "Der in der Lizenzdatei angegebene Kunde ist bei ixnovia nicht bekannt." +
                    System.Environment.NewLine + "Kunden-Nr.:" + this.CustomerNo.ToString();
            }
            catch (Ixnovia.Application.ELODatevCommunicator.LicenceFileDamagedException)
            {
                retVal = "Die Lizenzdatei ist fehlerhaft oder beschädigt";
            }
            catch (Ixnovia.Application.ELODatevCommunicator.LicenceDateExceededException ex)
            {
                retVal = "Die Lizenz ist abgelaufen. Die Lizenz war gültig bis zum " + ex.ExpirationDate.ToString("dd.MM.yyyy");
            }
            catch (Ixnovia.Application.ELODatevCommunicator.LicenceVersionExceededException)
            {
                retVal = "Diese Version wird nicht mehr unterstützt.";
            }
            catch (Ixnovia.Application.ELODatevCommunicator.LicenceBridgingCodeIsInvalidException)
            {
                retVal = "Der Lizenzüberbrückungscode ist beschädigt";
            }
            catch (Ixnovia.Application.ELODatevCommunicator.LicenceBridgingCodeTimeExceededException)
            {
                retVal = "Der Lizenüberbrückungscode ist abgelaufen";
            }
            catch (Exception ex)
            {
                retVal = "Unbekannter Fehler:" + System.Environment.NewLine + ex.Message;
            }
            // This sits after the try/catch, so failure messages also end with the customer number
            // and name, which may be 0 and empty.
            retVal = retVal + System.Environment.NewLine + "Kunden-Nr.:  " + this.CustomerNo.ToString()
                + System.Environment.NewLine + "Kunden-Name: " + this.CustomerName + System.Environment.NewLine;

            return retVal;
        }

        /// <summary>
        /// Checks run in a fixed order: bridging code, then local customer data, then the web
        /// service. The first failure throws, and later checks are skipped.
        /// </summary>
        private LicenceValidateResult Validate()
        {
            LicenceValidateResult result = new LicenceValidateResult();
            // Reset on every call, so a result from an earlier call cannot outlive a later
            // failure.
            this.LicenceIsValid = false;
            this.LicenceIsBridged = false;

            // A present bridging code decides the outcome by itself. If it is valid, the web check
            // is skipped. If it is broken or expired, an exception is thrown even when the
            // customer data would pass the web check.
            if (this.LicenceBridgingCode.Length > 0)
            {
                string decryptedBridgingDate = "";
                try
                {
                    decryptedBridgingDate = Stringfunctions.DecryptStringSimple(LicenceBridgingCode);
                }
                catch (Exception)
                {
                    throw new LicenceBridgingCodeIsInvalidException();
                }
                DateTime datetimeBridgingDate;
                // The decrypted text must parse as a date under the current culture settings;
                // otherwise the code counts as invalid.
                if (!DateTime.TryParse(decryptedBridgingDate, out datetimeBridgingDate))
                {
                    throw new LicenceBridgingCodeIsInvalidException();
                }

                // The expiry is compared with the local clock, not with the server time.
                if (datetimeBridgingDate < DateTime.Now)
                {
                    throw new LicenceBridgingCodeTimeExceededException();
                }
                this.LicenceIsValid = true;
                this.LicenceIsBridged = true;
                result.LimitDate = datetimeBridgingDate;
            }

            if (!this.LicenceIsValid)
            {
                // CustomerNo stays 0 when no file is found, when decryption or parsing fails, or
                // when the content does not split into exactly two parts. Only the failure cases
                // set LicFileIsDamaged. For example, "A;B;7" gives three parts and leads to
                // NoLicInfoAvailableException.
                if (this.CustomerNo <= 0)
                {
                    if (this.LicFileIsDamaged)
                    {
                        throw new LicenceFileDamagedException();
                    }
                    else
                    {
                        throw new NoLicInfoAvailableException();
                    }
                }

                if (this.CustomerNo > 0)
                {
                    oblaDor.Web.WebServices.AuthentificateCustomerResult webResult;
                    string limitVersion = "";
                    try
                    {
                        webResult = this.Converter.WebServices.AuthentificateCustomer();

                        // An empty or whitespace-only limit leaves limitVersion empty. Otherwise
                        // the version is normalised by parsing it and formatting it back.
                        if (webResult.ValidToVersion.Trim().Length > 0)
                        {
                            limitVersion = oblaDor.Versioning.ConvertVersionToString(
                                oblaDor.Versioning.ConvertStringToVersion(webResult.ValidToVersion));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure in the web call or in the version conversion ends here, and
                        // only the message is carried on.
                        throw new WebAuthentificationException(ex.Message);
                    }

                    // These are stored before the rejection checks, so update information is
                    // available even when the licence is refused.
                    this.CurrentServerDateTime = webResult.ServerDateTime;
                    this.CurrentProductVersion = webResult.CurrentProductVersion;
                    this.CurrentProductVersionDate = webResult.CurrentProductVersionDate;
                    this.UpdateIsPossible = webResult.UpdateIsPossible;
                    this.LastSupportedProductVersion = webResult.LastSupportedProductVersion;
                    this.LastSupportedProductVersionDate = webResult.LastSupportedProductVersionDate;
                    this.UpdateIsNecessary = webResult.UpdateIsNecessary;
                    this.UpdateIsImpossible = webResult.UpdateIsImpossible;

                    // Checked in the order unknown customer, date exceeded, version exceeded; the
                    // first match decides which exception is thrown.
                    if (webResult.UnKnown)
                    {
                        throw new UnknownCustomerException();
                    }

                    if (webResult.ValidToDateExceeded)
                    {
                        throw new LicenceDateExceededException(webResult.ValidToDate);
                    }

                    if (webResult.ValidToVersionExceeded)
                    {
                        throw new LicenceVersionExceededException(limitVersion);
                    }

                    this.LicenceIsValid = true;
                    // For a web-validated licence, CheckLicence shows the current product version
                    // date as the validity date.
                    result.LimitDate = webResult.CurrentProductVersionDate;
                    result.LimitVersion = limitVersion;
                    result.ServerDateDateTime = webResult.ServerDateTime;
                }

            }
            return result;

        }

   

        /// <summary>
        /// Reads one line from each licence file, decrypts the customer file and splits it into
        /// name and number. Any exception marks the file as damaged.
        /// </summary>
        private void ReadLicFile()
        {
            System.IO.StreamReader sr = null;
            System.IO.StreamReader sr2 = null;
            this.CustomerName = "";
            this.CustomerNo = 0;
            this.LicFileIsDamaged = false;
            try
            {
                string textFromFile = "";

                // Pass 0 searches the application base directory and pass 1 searches
                // Converter.DataPath. A file found in the data path replaces what was read from
                // the base directory, and a missing file keeps the earlier value.
                for (int i = 0; i <= 1; i++)
                {
                    string licFile = "";
                    string licBridgeFile = "";
                    switch (i)
                    {
                        case 0:
                            licFile = AppDomain.CurrentDomain.BaseDirectory + "\\" + LICFILENAME;
                            licBridgeFile = AppDomain.CurrentDomain.BaseDirectory + "\\" + LICBRIDGEFILENAME;
                        break;
                        case 1:
                            licFile = this.Converter.DataPath + "\\" + LICFILENAME;
                            licBridgeFile = this.Converter.DataPath + "\\" + LICBRIDGEFILENAME;
                        break;
                    }

                    // Only the first line of each file is used.
                    if (System.IO.File.Exists(licFile))
                    {
                        sr = new StreamReader(licFile);
                        textFromFile = sr.ReadLine();
                        sr.Close();
                    }
                    if (System.IO.File.Exists(licBridgeFile))
                    {
                        sr = sr2 = new StreamReader(licBridgeFile);
                        this.LicenceBridgingCode = sr2.ReadLine();
                        sr.Close();
                    }
                }
                if (textFromFile.Length > 0)
                {
                    // After decryption the content is expected to look like "Name;42", which gives
                    // CustomerName "Name" and CustomerNo 42.
                    textFromFile = Stringfunctions.DecryptString(Converter.DecryptKey, textFromFile);
                    char[] delimiterChars2 = { System.Convert.ToChar(";") };
                    string[] contentArray = textFromFile.Split(delimiterChars2);

                    // Any other number of parts leaves the customer data at its cleared values
                    // without marking the file as damaged.
                    if (contentArray != null && contentArray.Length == 2)
                    {
                        this.CustomerName = contentArray[0];
                        // A non-numeric second part makes ToInt32 throw, and the catch block below
                        // then marks the file as damaged.
                        this.CustomerNo = System.Convert.ToInt32(contentArray[1]);
                    }
                }
            }
            catch (System.Exception)
            {
                // The bridging code is not cleared here, so a bridging code that was already read
                // can still validate the licence.
                this.LicFileIsDamaged = true;
                this.CustomerName = "";
                this.CustomerNo = 0;
            }
            finally
            {
                // Closes any reader left open when an exception interrupted reading. For the
                // bridging file, sr and sr2 refer to the same reader.
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (sr2 != null)
                {
                    sr2.Close();
                    sr2.Dispose();
                }
            }

        }

        #endregion

    }
}
