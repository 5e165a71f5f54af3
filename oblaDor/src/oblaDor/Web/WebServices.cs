using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace oblaDor.Web
{
    using DateTime = System.DateTime;
    using Strings = Microsoft.VisualBasic.Strings;
    public class WebServices
    {

        private int MyCustomerNo;
        private string MyProductNo;
        private Versioning.Version MyProductVersion;
        private string MyWebServicesUserName;
        private string MyWebServicesPasswort;
        private WebProxy MyProxy;
        private int MyTimeOut;
        public WebServices(int CustomerNo, string ProductNo, string ProductVersion, string WebServicesUserName, string WebServicesPasswort, WebProxy Proxy, int TimeOut)
        {
            MyCustomerNo = 0;
            MyProxy = null;
            MyTimeOut = 1500;
            MyCustomerNo = CustomerNo;
            MyProductNo = ProductNo;
            MyProductVersion = Versioning.ConvertStringToVersion(ProductVersion);
            MyWebServicesUserName = WebServicesUserName;
            MyWebServicesPasswort = WebServicesPasswort;
            MyProxy = Proxy;
            MyTimeOut = TimeOut;
        }

        public WebProxy Proxy
        {
            get
            {
                return MyProxy;
            }
            set
            {
                MyProxy = value;
            }
        }

        public int TimeOut
        {
            get
            {
                return MyTimeOut;
            }
            set
            {
                MyTimeOut = value;
            }
        }

        public struct AuthentificateCustomerResult
        {
            public DateTime ServerDateTime;
            public bool OK;
            public bool UnKnown;
            public DateTime ValidToDate;
            public bool ValidToDateExceeded;
            public string ValidToVersion;
            public bool ValidToVersionExceeded;
            public string CurrentProductVersion;
            public DateTime CurrentProductVersionDate;
            public bool UpdateIsPossible;
            public string LastSupportedProductVersion;
            public DateTime LastSupportedProductVersionDate;
            public bool UpdateIsNecessary;
            public bool UpdateIsImpossible;
        }
        public AuthentificateCustomerResult AuthentificateCustomer()
        {
            // Ergebnissstruktur deklarieren
            DateTime DateNullValue = default;
            var Returnvalue = new AuthentificateCustomerResult();
            string IxnoviaState = "";
            string ErrorCode = "";
            DateTime ErrorValidToDate = DateNullValue;
            string ErrorValidToVersion = "";

            // Ergebnissstruktur initialisieren
            Returnvalue.OK = true;
            Returnvalue.UnKnown = false;
            Returnvalue.ServerDateTime = DateNullValue;
            Returnvalue.ValidToDate = DateNullValue;
            Returnvalue.ValidToDateExceeded = false;
            Returnvalue.ValidToVersion = "";
            Returnvalue.ValidToVersionExceeded = false;
            Returnvalue.CurrentProductVersion = "";
            Returnvalue.CurrentProductVersionDate = DateNullValue;
            Returnvalue.UpdateIsPossible = false;
            Returnvalue.LastSupportedProductVersion = "";
            Returnvalue.CurrentProductVersionDate = DateNullValue;
            Returnvalue.UpdateIsNecessary = false;

            // Auf die Authentifizierung prüfen
            var IxnoviaRequest = GetWebService();
            string XMLString = IxnoviaRequest.IsValidUser(MyCustomerNo, MyProductNo, Versioning.ConvertVersionToString(MyProductVersion));
            IxnoviaRequest.Dispose();

            XmlReader Node;
            XmlReaderSettings Settings = new XmlReaderSettings();
            Settings.IgnoreWhitespace = true;
            Node = XmlReader.Create(new System.IO.StringReader(XMLString), Settings);
            while (!Node.EOF)
            {
                bool Handled = false;
                if (Node.NodeType == XmlNodeType.Element)
                {
                    switch (Node.Name ?? "")
                    {
                        case "statuscode":
                            {
                                Handled = true;
                                IxnoviaState = Node.ReadElementContentAsString().Trim();
                                break;
                            }

                        case "server_time":
                            {
                                Handled = true;
                                Returnvalue.ServerDateTime = Node.ReadElementContentAsDateTime();
                                break;
                            }

                        case "error_code":
                            {
                                try
                                {
                                    ErrorCode = Node.ReadElementContentAsString().Trim();
                                    Handled = true;
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    Exception Exeption = ex;
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }

                        case "datelimit":
                            {
                                try
                                {
                                    ErrorValidToDate = Node.ReadElementContentAsDateTime();
                                    Handled = true;
                                }
                                catch (Exception ex1)
                                {
                                    ProjectData.SetProjectError(ex1);
                                    Exception Exeption1 = ex1;
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }

                        case "versionlimit":
                            {
                                try
                                {
                                    ErrorValidToVersion = Node.ReadElementContentAsString().Trim();
                                    Handled = true;
                                }
                                catch (Exception ex2)
                                {
                                    ProjectData.SetProjectError(ex2);
                                    Exception Exeption2 = ex2;
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }

                        case "product_current_version":
                            {
                                try
                                {
                                    Returnvalue.CurrentProductVersion = Node.ReadElementContentAsString().Trim();
                                    Handled = true;
                                }
                                catch (Exception ex3)
                                {
                                    ProjectData.SetProjectError(ex3);
                                    Exception Exeption3 = ex3;
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }

                        case "product_current_version_date":
                            {
                                try
                                {
                                    Returnvalue.CurrentProductVersionDate = Node.ReadElementContentAsDateTime();
                                    Handled = true;
                                }
                                catch (Exception ex4)
                                {
                                    ProjectData.SetProjectError(ex4);
                                    Exception Exeption4 = ex4;
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }

                        case "product_last_supported_version":
                            {
                                try
                                {
                                    Returnvalue.LastSupportedProductVersion = Node.ReadElementContentAsString().Trim();
                                    Handled = true;
                                }
                                catch (Exception ex5)
                                {
                                    ProjectData.SetProjectError(ex5);
                                    Exception Exeption5 = ex5;
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }

                        case "product_last_supported_version_date":
                            {
                                try
                                {
                                    Returnvalue.LastSupportedProductVersionDate = Node.ReadElementContentAsDateTime();
                                    Handled = true;
                                }
                                catch (Exception ex6)
                                {
                                    ProjectData.SetProjectError(ex6);
                                    Exception Exeption6 = ex6;
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }
                    }
                }
                if (!Handled)
                {
                    Node.Read();
                }
            }
            if (Operators.CompareString(IxnoviaState, "Failed", false) == 0)
            {
                Returnvalue.OK = false;
                if (Operators.CompareString(ErrorCode, "100", false) == 0)
                {
                    Returnvalue.UnKnown = true;
                }
                else if (Operators.CompareString(ErrorCode, "101", false) == 0)
                {
                    Returnvalue.ValidToDateExceeded = true;
                    Returnvalue.ValidToDate = ErrorValidToDate;
                }
                else if (Operators.CompareString(ErrorCode, "102", false) == 0)
                {
                    Returnvalue.ValidToVersionExceeded = true;
                    Returnvalue.ValidToVersion = ErrorValidToVersion;
                }
                else
                {
                    throw new ApplicationException("Unbekannter Fehlercode - ixnovia-Webservices: " + ErrorCode);
                }
            }
            if (Operators.CompareString(IxnoviaState, "OK", false) == 0)
            {
                if (Operators.CompareString(Returnvalue.CurrentProductVersion, Versioning.UnlimitedVersionCode, false) != 0 && Versioning.VersionCompare(MyProductVersion, Versioning.ConvertStringToVersion(Returnvalue.CurrentProductVersion)) == Versioning.VersionCompareResult.Less)
                {
                    Returnvalue.UpdateIsPossible = true;
                }
                if (DateTime.Compare(Returnvalue.CurrentProductVersionDate, Versioning.UnlimitedDate) == 0)
                {
                    Returnvalue.CurrentProductVersionDate = DateNullValue;
                }
                if (Operators.CompareString(Returnvalue.LastSupportedProductVersion, Versioning.UnlimitedVersionCode, false) != 0)
                {
                    if ((int)Versioning.VersionCompare(MyProductVersion, Versioning.ConvertStringToVersion(Returnvalue.LastSupportedProductVersion)) == 0)
                    {
                        Returnvalue.UpdateIsNecessary = true;
                    }
                    if (Versioning.VersionCompare(MyProductVersion, Versioning.ConvertStringToVersion(Returnvalue.LastSupportedProductVersion)) == Versioning.VersionCompareResult.Less)
                    {
                        Returnvalue.UpdateIsImpossible = true;
                    }
                }
                if (DateTime.Compare(Returnvalue.LastSupportedProductVersionDate, Versioning.UnlimitedDate) == 0)
                {
                    Returnvalue.LastSupportedProductVersionDate = DateNullValue;
                }
            }
            Node.Close();
            return Returnvalue;
        }

        public int GetNewMandateID()
        {
            string OKFailed = "";
            string ErrorCode = "";
            int NewMandateID = -1;

            var IxnoviaRequest = GetWebService();
            string XMLString = IxnoviaRequest.GetNewMandateID(MyProductNo, MyCustomerNo);
            IxnoviaRequest.Dispose();

            XmlReader Node;
            XmlReaderSettings Settings = new XmlReaderSettings();
            Settings.IgnoreWhitespace = true;
            Node = XmlReader.Create(new System.IO.StringReader(XMLString), Settings);
            while (!Node.EOF)
            {
                bool Handled = false;
                if (Node.NodeType == XmlNodeType.Element)
                {
                    switch (Node.Name ?? "")
                    {
                        case "statuscode":
                            {
                                Handled = true;
                                OKFailed = Node.ReadElementContentAsString().Trim();
                                break;
                            }

                        case "error_code":
                            {
                                try
                                {
                                    ErrorCode = Node.ReadElementContentAsString().Trim();
                                    Handled = true;
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }

                        case "MandateID":
                            {
                                try
                                {
                                    NewMandateID = Node.ReadElementContentAsInt();
                                    Handled = true;
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    ProjectData.ClearProjectError();
                                }

                                break;
                            }
                    }
                }
                if (!Handled)
                {
                    Node.Read();
                }
            }
            if (NewMandateID < 25)
            {
                throw new ApplicationException("Fehler bei Ermittlung der Mandanten-ID über ixnovia-Webservices. Falsche Mandanten-ID: " + NewMandateID);
            }
            if (Operators.CompareString(OKFailed, "Failed", false) == 0)
            {
                throw new ApplicationException("Fehler bei Ermittlung der Mandanten-ID über ixnovia-Webservices. Errorcode: " + ErrorCode);
            }
            Node.Close();
            return NewMandateID;
        }

        public void WriteBillingInfo(List<BillingInfo> Billings)
        {
            int BillingCount = 0;
            int BillingCountRow = 0;
            string XMLString = "";
            int CurrentBillingMonth = 0;
            int CurrentBillingYear = 0;
            int CurrentLogID = 0;

            // Verarbeitungsdaten zusammenbauen
            XMLString = "<?xml version=\"1.0\" standalone=\"yes\"?>";
            XMLString = XMLString + "<NexusSessionDataSet>";
            foreach (BillingInfo BillingItem in Billings)
            {
                if (CurrentBillingMonth == 0)
                {
                    CurrentBillingMonth = BillingItem.BillingMonth;
                }
                else if (CurrentBillingMonth != BillingItem.BillingMonth)
                {
                    throw new ApplicationException("Abrechungsdaten haben unterschiedliche Monate");
                }
                if (CurrentBillingYear == 0)
                {
                    CurrentBillingYear = BillingItem.BillingYear;
                }
                else if (CurrentBillingYear != BillingItem.BillingYear)
                {
                    throw new ApplicationException("Abrechungsdaten haben unterschiedliche Jahre");
                }
                XMLString = XMLString + "<tabExportLog>";
                XMLString = XMLString + "<ExportLogID>" + CurrentLogID + "</ExportLogID>";
                XMLString = XMLString + "<MandateID>" + Conversions.ToString(BillingItem.MandateID) + "</MandateID>";
                XMLString = XMLString + "<WebObjectID>" + Conversions.ToString(BillingItem.SourceObjectID) + "</WebObjectID>";
                XMLString = XMLString + "<ExportYear>" + CurrentBillingYear + "</ExportYear>";
                XMLString = XMLString + "<ExportMonth>" + CurrentBillingMonth + "</ExportMonth>";
                XMLString = XMLString + "<BookingDate>" + Strings.Format(BillingItem.BookingDate, "yyyy-MM-dd") + "T00:00:00+01:00</BookingDate>";
                XMLString = XMLString + "<BookingTypeID>" + Conversions.ToString(BillingItem.BookingTypeID) + "</BookingTypeID>";
                XMLString = XMLString + "<ExportedBookings>" + Conversions.ToString(BillingItem.BillingBookings) + "</ExportedBookings>";
                XMLString = XMLString + "</tabExportLog>";

                BillingCount = checked(BillingCount + BillingItem.BillingBookings);
                BillingCountRow = checked(BillingCountRow + 1);
                CurrentLogID = checked(CurrentLogID + 1);
            }
            XMLString = XMLString + "</NexusSessionDataSet>";

            // An Webservice schicken
            var IxnoviaRequest = GetWebService();
            string WSReturn = IxnoviaRequest.WriteBookingData(MyCustomerNo, MyProductNo, XMLString);
            IxnoviaRequest.Dispose();

            // Status auswerten
            string IxnoviaResult = "";
            string ErrorDescriptionString = "";
            int RowCountRow = -1;
            int BillingCountWebservice = -1;
            XmlReader Node;
            XmlReaderSettings Settings = new XmlReaderSettings();
            Settings.IgnoreWhitespace = true;
            Node = XmlReader.Create(new System.IO.StringReader(WSReturn), Settings);
            while (!Node.EOF)
            {
                bool Handled = false;
                if (Node.NodeType == XmlNodeType.Element)
                {
                    switch (Node.Name ?? "")
                    {
                        case "statuscode":
                            {
                                Handled = true;
                                IxnoviaResult = Node.ReadElementContentAsString().Trim();
                                break;
                            }

                        case "error_code":
                            {
                                Handled = true;
                                ErrorDescriptionString = Node.ReadElementContentAsString().Trim();
                                break;
                            }

                        case "booking_count":
                            {
                                Handled = true;
                                RowCountRow = Node.ReadElementContentAsInt();
                                break;
                            }

                        case "booking_value":
                            {
                                Handled = true;
                                BillingCountWebservice = Node.ReadElementContentAsInt();
                                break;
                            }
                    }
                }
                if (!Handled)
                {
                    Node.Read();
                }
            }
            if (Operators.CompareString(IxnoviaResult, "OK", false) == 0)
            {
                if (BillingCountRow != RowCountRow)
                {
                    throw new ApplicationException("ixnovia-Webservices, Fehler beim Übertragen der Abrechnungsdaten für " + Conversions.ToString(CurrentBillingMonth) + "/" + Conversions.ToString(CurrentBillingYear) + ": Anzahl der zurückgemeldeten Logzeilen (" + Conversions.ToString(RowCountRow) + " weicht von der tatsächlichen Anzahl der Logzeilen ab (" + Conversions.ToString(BillingCountRow));
                }
                if (BillingCount != BillingCountWebservice)
                {
                    throw new ApplicationException("ixnovia-Webservices, Fehler beim Übertragen der Abrechnungsdaten für " + Conversions.ToString(CurrentBillingMonth) + "/" + Conversions.ToString(CurrentBillingYear) + ": Anzahl der zurückgemeldeten Buchungen (" + Conversions.ToString(BillingCountWebservice) + " weicht von der tatsächlichen Anzahl der Buchungen ab (" + Conversions.ToString(BillingCount));
                }
            }
            if (Operators.CompareString(IxnoviaResult, "Failed", false) == 0)
            {
                throw new ApplicationException("ixnovia-Webservices, Fehler beim Übertragen der Abrechnungsdaten für " + Conversions.ToString(CurrentBillingMonth) + "/" + Conversions.ToString(CurrentBillingYear) + ": " + ErrorDescriptionString);
            }
            Node.Close();
        }

        public List<BillingInfo> GetBillingInfo(int BillingYear, int BillingMonth, int MandateID, int SourceObjectID)
        {
            DateTime ExportDate = default;
            List<BillingInfo> ReturnValue = new List<BillingInfo>();

            DateTime FirstDate = Convert.ToDateTime("01." + Strings.Format(BillingMonth, "00") + "." + Strings.Format(BillingYear, "0000"));
            DateTime LastDate = Convert.ToDateTime(Strings.Format(DateTime.DaysInMonth(BillingYear, BillingMonth), "00") + "." + Strings.Format(BillingMonth, "00") + "." + Strings.Format(BillingYear, "0000"));

            var IxnoviaRequest = GetWebService();
            string XMLString = IxnoviaRequest.ReadBookingData(MyProductNo, MyCustomerNo, MandateID, SourceObjectID, FirstDate, LastDate);
            IxnoviaRequest.Dispose();

            XmlReader Node;
            XmlReaderSettings Settings = new XmlReaderSettings();
            Settings.IgnoreWhitespace = true;
            Node = XmlReader.Create(new System.IO.StringReader(XMLString), Settings);
            string OkError = "";
            string ErrorMessage = "";
            int WSMandateID = -1;
            int WSSourceObjectID = -1;
            string WSProductNo = "";
            int WSWebObjectID = -1;
            bool MetaDataAlreadyRead = false;
            int RowCount = 0;
            int ExportMonth = -1;
            int ExportYear = -1;
            DateTime BookingDate = ExportDate;
            int BookingType = -1;
            int BookingCount = 0;
            int LogID = -1;
            bool ReadingAborted = false;
            while (!Node.EOF)
            {
                bool Handled = false;
                if (Node.NodeType == XmlNodeType.Element)
                {
                    string CurrentElementName = Node.Name;

                    if (!MetaDataAlreadyRead)
                    {
                        switch (CurrentElementName ?? "")
                        {
                            case "statuscode":
                                {
                                    Handled = true;
                                    OkError = Node.ReadElementContentAsString();
                                    break;
                                }

                            case "error_code":
                                {
                                    Handled = true;
                                    ErrorMessage = Node.ReadElementContentAsString();
                                    if (Operators.CompareString(OkError, "Failed", false) == 0)
                                    {
                                        ReadingAborted = true;
                                    }

                                    break;
                                }

                            case "customerid":
                                {
                                    Handled = true;
                                    WSMandateID = Node.ReadElementContentAsInt();
                                    break;
                                }

                            case "productid":
                                {
                                    Handled = true;
                                    WSProductNo = Node.ReadElementContentAsString().Trim();
                                    break;
                                }

                            case "mandateid":
                                {
                                    Handled = true;
                                    WSSourceObjectID = Node.ReadElementContentAsInt();
                                    break;
                                }

                            case "webobjectid":
                                {
                                    Handled = true;
                                    WSWebObjectID = Node.ReadElementContentAsInt();
                                    MetaDataAlreadyRead = true;
                                    if (WSMandateID != MyCustomerNo)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": angfragte Kunden-Nr. (" + Conversions.ToString(MyCustomerNo) + ") stimmt nicht mit Web-Response überein (" + Conversions.ToString(WSMandateID) + ")");
                                    }
                                    if (WSSourceObjectID != MandateID)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": angfragte MandantenID (" + Conversions.ToString(MandateID) + ") stimmt nicht mit Web-Response überein (" + Conversions.ToString(WSSourceObjectID) + ")");
                                    }
                                    if (Operators.CompareString(WSProductNo, MyProductNo, false) != 0)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": angfragte ProduktID (" + MyProductNo + ") stimmt nicht mit Web-Response überein (" + WSProductNo + ")");
                                    }
                                    if (SourceObjectID != -1 && WSWebObjectID != SourceObjectID)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": angfragte Source-ObjectID (" + Conversions.ToString(Conversion.Val(SourceObjectID)) + ") stimmt nicht mit Web-Response überein (" + Conversions.ToString(WSWebObjectID) + ")");
                                    }
                                    break;
                                }
                        }
                        if (ReadingAborted)
                        {
                            break;
                        }
                    }
                    if (MetaDataAlreadyRead)
                    {
                        switch (CurrentElementName ?? "")
                        {
                            case "MandateID":
                                {
                                    Handled = true;
                                    RowCount = checked(RowCount + 1);
                                    if (MandateID != Node.ReadElementContentAsInt())
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": angfragte MandantenID (" + Conversions.ToString(MandateID) + ") stimmt nicht mit Web-Response-Row überein (" + Conversions.ToString(WSSourceObjectID) + ")");
                                    }

                                    break;
                                }

                            case "WebObjectID":
                                {
                                    Handled = true;
                                    RowCount = checked(RowCount + 1);
                                    LogID = Node.ReadElementContentAsInt();
                                    if (SourceObjectID != -1 && SourceObjectID != LogID)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": angfragte WebObjectID (" + Conversions.ToString(Conversion.Val(SourceObjectID)) + ") stimmt nicht mit Web-Response-Row überein (" + Conversions.ToString(WSWebObjectID) + ")");
                                    }

                                    break;
                                }

                            case "ExportMonth":
                                {
                                    Handled = true;
                                    RowCount = checked(RowCount + 1);
                                    ExportMonth = Node.ReadElementContentAsInt();
                                    if (ExportMonth != BillingMonth)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": Falscher ExportMonat " + Conversions.ToString(ExportMonth));
                                    }

                                    break;
                                }

                            case "ExportYear":
                                {
                                    Handled = true;
                                    RowCount = checked(RowCount + 1);
                                    ExportYear = Node.ReadElementContentAsInt();
                                    if (ExportYear != BillingYear)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": Falsches ExportJahr " + Conversions.ToString(ExportYear));
                                    }

                                    break;
                                }

                            case "BookingDate":
                                {
                                    RowCount = checked(RowCount + 1);
                                    Handled = true;
                                    BookingDate = Node.ReadElementContentAsDateTime();
                                    break;
                                }

                            case "BookingTypeID":
                                {
                                    Handled = true;
                                    RowCount = checked(RowCount + 1);
                                    BookingType = Node.ReadElementContentAsInt();
                                    break;
                                }

                            case "ExportedBookings":
                                {
                                    Handled = true;
                                    RowCount = checked(RowCount + 1);
                                    BookingCount = Node.ReadElementContentAsInt();
                                    if (RowCount != 7)
                                    {
                                        throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": Anzahl der Items falsch!");
                                    }

                                    var BillingRow = new BillingInfo(MandateID, LogID, BillingYear, BillingMonth, BookingDate.Date, BookingType, BookingCount);
                                    ReturnValue.Add(BillingRow);
                                    ExportMonth = -1;
                                    ExportYear = -1;
                                    BookingDate = ExportDate;
                                    BookingType = -1;
                                    BookingCount = 0;
                                    RowCount = 0;
                                    LogID = -1;
                                    break;
                                }
                        }
                    }
                }
                if (!Handled)
                {
                    Node.Read();
                }
            }
            if (Operators.CompareString(OkError, "Failed", false) == 0)
            {
                throw new ApplicationException("ixnovia-Webservices, Fehler beim Ermitteln der Abrechnungsdaten für " + Conversions.ToString(BillingMonth) + "/" + Conversions.ToString(BillingYear) + ": " + ErrorMessage);
            }
            Node.Close();
            return ReturnValue;
        }

        private de.ixnovia.das.IxnoviaRequest GetWebService()
        {
            var WS = new de.ixnovia.das.IxnoviaRequest();
            WS.PreAuthenticate = true;
            // Proxyserver verwenden
            if (MyProxy != null)
            {
                WS.Proxy = MyProxy;
            }
            // Erst Fehlersituation im WebServices simulieren, um Initialisierung zu umgehen
            try
            {
                var TestCredentials = new NetworkCredential("test", "test");
                WS.Credentials = TestCredentials;
                WS.RequestAuth();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception WSReq = ex;
                ProjectData.ClearProjectError();
            }
            var Credentials = new NetworkCredential(MyWebServicesUserName, MyWebServicesPasswort);
            // Webservices initialisieren
            try
            {
                WS.Credentials = Credentials;
                WS.RequestAuth();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception WSReq = ex;
                ProjectData.ClearProjectError();
            }
            WS.Credentials = Credentials;
            WS.Timeout = MyTimeOut;
            return WS;
        }

    }
}
