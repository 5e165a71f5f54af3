/*
 * Downloads daily euro reference-rate series from the Bundesbank statistics service as CSV, one
 * request per currency code, and parses each series into an ExchangeRates list keyed by the
 * requested code. Each download is buffered in a MemoryStream. GetDelimiter scans a copy of it for
 * the separator, ReadCurrencyFileHeader checks the first five lines and returns the dimension, and
 * ReadCurrencyFile turns the remaining data lines into ExchangeRate entries. A failed download or
 * unexpected content throws ExchangeRatesFileDownloadException or
 * ExchangeRatesFileContentException, so one bad currency aborts the whole batch.
 * ExchangeRates.GetExchangeRate then returns the latest rate in a seven-day window ending on the
 * requested day.
 */
using Ixnovia.Application.ELODatevCommunicator.Global;
using Ixnovia.Company.Datev.Communicator;
using Ixnovia.Strings;
using ixnoviaSplashScreen;
using oblaDor;
using oblaDor.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DateTime = System.DateTime;

namespace Ixnovia.Application.ELODatevCommunicator
{
    #region Currencies

    /// <summary>
    /// Holds only the Converter reference; every download and parse works on local state, so one
    /// instance can serve repeated calls.
    /// </summary>
    internal class Currencies
    {
        private const string CURRENCYFILENAMEPREFIX = "EZBKurse_";

        internal Currencies(Converter converter)
        {
            Converter = converter;
        }

        #region Properties

        internal Converter Converter { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// The series id uses the code trimmed and upper-cased, but the dictionary key uses it as
        /// passed, so "chf" requests BBEX3.D.CHF.EUR.BB.AC.000 but is stored under "chf". A code
        /// listed twice makes Dictionary.Add throw ArgumentException, and an empty list returns an
        /// empty dictionary. EUR is rejected by the ExchangeRates constructor, but only after its
        /// download has run.
        /// </summary>
        internal Dictionary<string,ExchangeRates> DownloadCurrencyExchangeRates(List<string> currencyCodes, WebProxy proxy)
        {
            Dictionary<string,ExchangeRates> foreignCurrenyExchangeRatesCollection = new Dictionary<string,ExchangeRates>();

            //Download für jeden Währungscode
            foreach (string currencyCode in currencyCodes)
            {
                //BBEX3.D.CHF.EUR.BB.AC.000
                string currencyTableName = "BBEX3.D." + currencyCode.ToUpper().Trim() + ".EUR.BB.AC.000";

                string url = @"https://www.bundesbank.de/statistic-rmi/StatisticDownload?tsId=" + currencyTableName + @"&its_csvFormat=de&its_fileFormat=csv&mode=its";
                // DownloadFile throws on network errors itself; the null or empty check below
                // catches a response with no body.
                MemoryStream memoryStream = DownloadFile(url, currencyTableName, proxy);

                if (memoryStream == null || memoryStream.Length == 0)
                {
                    throw new ExchangeRatesFileDownloadException("Währungstabelle " + currencyTableName + " konnte nicht vom EZB-Server heruntergeladen werden!");
                }
                else
                {
                    ExchangeRates exchangeRates = ReadCurrencyFile(memoryStream, currencyTableName, currencyCode);
                    foreignCurrenyExchangeRatesCollection.Add(currencyCode, exchangeRates);
                }
            }

            return foreignCurrenyExchangeRatesCollection;
        }

        /// <summary>
        /// Detects the delimiter, rewinds, checks the header, then reads data lines until the
        /// stream ends. A line is processed when its first field is non-blank and not a pair of
        /// quotes. The date must parse, the value must be a number or ".", and the third field must
        /// map through GetNoValue; otherwise an exception names the table and line. Only rows with
        /// a numeric value and NoValue false become entries, so "." rows are skipped without error.
        /// </summary>
        private ExchangeRates ReadCurrencyFile(MemoryStream memoryStream, string currencyTableName, string currencyCode)
        {
            var exchangeRates = new ExchangeRates(currencyCode);

            //Stream direkt lesen
            string delimiter = GetDelimiter(memoryStream);
            string textFieldDelimiter = '"'.ToString();//Trennzeichen für Texte

            // Needed because GetDelimiter's CopyTo left the position at the end of the stream.
            memoryStream.Seek(0, SeekOrigin.Begin);
            using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8))
            {
                #region zB. Auszug aus Datei - 3. Zeile wäre die Neue

                //"Diese Zeitreihe ist keine monatliche Zeitreihe oder ist nicht gültig oder nicht vorhanden."
                //"EURO-Referenzkurs der EZB für US-Dollar (USD)";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //US-Dollar (USD);;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //1 EURO = X USD

                //"Datum";"Wert";"NoValue";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //2016-09-15;1.1239;False;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;

                //Letzte Zeile: In vielen Fällen steht nur "NoValue = True = Kein Wert vorhanden" zB.:
                //2016-10-07;.;True;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //ALSO Wert = . = kein Wert (zB. wenn Feiertag)

                //Aber in manchen Fällen auch normal: 
                //2016-12-01;1.0762;False;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //2016-12-02;1.069;False;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //2016-12-05;1.0683;False;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;

                //Falls SFr wand Ausweis
                //"Schweizer Franken (CHF) [Version 2016-12-09]";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //"Schweizer Franken (CHF)";;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;
                //1 EURO = X CHF

                //Wenn am Feiertag, dann heißt Wert:".", NoValue:"True", Bemerkung:"Kein Wert vorhanden"
                //2016-10-07;.;True;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;;Kein Wert vorhanden;;

                #endregion

                //Kopfzeilen überlesen und checken, ob sie ok ist.
                int dimension = ReadCurrencyFileHeader(streamReader, currencyTableName, currencyCode, delimiter, textFieldDelimiter);

                int lineNo = 5;//Kopfzeile
                while (!streamReader.EndOfStream)
                {
                    var line = streamReader.ReadLine();
                    List<string> fields = Split(line, delimiter, textFieldDelimiter);
                    lineNo++;
                    if (fields != null && fields.Count > 0 && fields[0].Trim().Length > 0 && fields[0] != "\"\"" && fields[0].Trim().Length > 0)
                    {
                        string readError = "Fehler in Währungstabelle " + currencyTableName + ", Zeile " + lineNo.ToString();
                        DateTime exchangeRateDay = GetExchangeRateDay(fields[0]);
                        if (exchangeRateDay == default(DateTime))
                        {
                            throw new ExchangeRatesFileContentException(readError + ": Datum des Wechselkurses konnte nicht ermittelt werden!");
                        }

                        decimal? exchangeRate = GetExchangeRate(fields[1]);
                        // decimal.MaxValue is the marker GetExchangeRate returns for an unparsable
                        // value.
                        if (exchangeRate != null && exchangeRate == decimal.MaxValue)
                        {
                            throw new ExchangeRatesFileContentException(readError + ": Wechselkurs konnte nicht ermittelt werden (Uwmandlungsfehler)!");
                        }
                        bool? noValue = GetNoValue(fields[2]);
                        if (noValue == null)
                        {
                            throw new ExchangeRatesFileContentException(readError + ": NoValue- Wert konnte nicht ermittelt werden (Uwmandlungsfehler)!");
                        }
                        if (exchangeRate != null && exchangeRate != decimal.MaxValue && noValue != null && noValue == true)
                        {
                            throw new ExchangeRatesFileContentException(readError + ": Ein gültiger Wechselkurs in Verbindung mit NoValue = True ist unzulässig!");
                        }
                        if (exchangeRate != null && exchangeRate != decimal.MaxValue && noValue != null && noValue == false)
                        {
                            //Nach Währung suchen und aufstocken
                            var ecr = new ExchangeRate(currencyCode, Convert.ToDecimal(exchangeRate), exchangeRateDay, dimension);
                            exchangeRates.Add(ecr);
                        }
                    }
                }
            }

            return exchangeRates;
        }

        private int ReadCurrencyFileHeader(StreamReader streamReader, string currencyTableName, string currencyCode, string delimiter, string textFieldDelimiter)
        {
            int dimension = 0;

            #region 1. Zeile

            bool ok = false;
            string line = "";
            List<string> fields = null;
            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
            if (!streamReader.EndOfStream)
            {
                line = streamReader.ReadLine();
                if (!line.ToLower().Contains("ist nicht gültig oder nicht vorhanden"))
                {
                    ok = true;
                }
            }

            if(!ok)
            {
                throw new ExchangeRatesFileContentException("Die Währungstabelle " + currencyTableName + " ist nicht vorhanden bzw. konnte nicht heruntergeladen werden.");
            }

            #endregion

            #region 2. Zeile

            ok = false;
            if (!streamReader.EndOfStream)
            {
                line = streamReader.ReadLine();

                fields = Split(line, delimiter, textFieldDelimiter);
                if (fields != null && fields.Count > 1 && fields[1].Trim().ToLower().StartsWith("euro-referenzkurs der ezb"))
                {
                    ok = true;
                }

            }

            if (!ok)
            {
                throw new ExchangeRatesFileContentException("Die Währungstabelle " + currencyTableName + " entspricht nicht dem erwarteten Aufbau.");
            }

            #endregion

            #region 3. Zeile: Währung

            if (!streamReader.EndOfStream)
            {
                line = streamReader.ReadLine();
                fields = Split(line, delimiter, textFieldDelimiter);
                if (fields != null && fields.Count > 1 && fields[1].Trim().ToLower() == currencyCode.ToLower())
                {
                    ok = true;
                }

            }

            if (!ok)
            {
                throw new ExchangeRatesFileContentException("Die Währungstabelle " + currencyTableName + " enthält nicht die angeforderte Währung " + currencyCode );
            }

            #endregion

            #region 4.Zeile Dimension

            ok = false;
            if (!streamReader.EndOfStream)
            {
                line = streamReader.ReadLine();
                fields = Split(line, delimiter, textFieldDelimiter);
                if (fields != null && fields.Count > 1)
                {
                    // For example, hundert gives 100, which ReadCurrencyFile stores on every
                    // ExchangeRate of this table.
                    switch(fields[1].ToLower().Trim())
                    {
                        case "eins":dimension = 1; break;
                        case "hundert":dimension = 100;break;
                        case "tausend":dimension = 1000;break;
                    }
                    if(dimension != 0)
                    {
                        ok = true;
                    }
                }
            }

            if (!ok)
            {
                throw new ExchangeRatesFileContentException("Die Währungstabelle " + currencyTableName + " enthält kein oder eine unbekannte Dimension." + currencyCode);
            }

            #endregion

            #region 5.Zeile Überschrift

            ok = false;
            if (!streamReader.EndOfStream)
            {
                line = streamReader.ReadLine();
            }

            #endregion

            return dimension;
        }

        /// <summary>
        /// Splits year-month-day on hyphens and rebuilds it as day.month.year for
        /// Convert.ToDateTime, parsed in the current culture, so YYYY-MM-DD becomes DD.MM.YYYY. Too
        /// few parts or a parse failure returns default(DateTime), which the caller treats as an
        /// error.
        /// </summary>
        private DateTime GetExchangeRateDay(string dateField)
        {
            DateTime returnValue = default(DateTime);
            string[] val = { "-" };

            try
            {
                var dateFields = dateField.Split(val, StringSplitOptions.None).ToList();
                returnValue = Convert.ToDateTime(dateFields[2] + "." + dateFields[1] + "." + dateFields[0]);
            }
            catch
            {
            }

            return returnValue;
        }

        /// <summary>
        /// A lone "." means no value and returns null. Anything else goes through Convert.ToDecimal
        /// in the current culture, and a parse failure returns decimal.MaxValue as an error marker
        /// instead of throwing.
        /// </summary>
        private decimal? GetExchangeRate(string exchangRateField)
        {
            decimal? returnValue = null;

            if (exchangRateField.Trim() != ".")
            {
                try
                {
                    returnValue = Convert.ToDecimal(exchangRateField);
                }
                catch
                {
                    returnValue = decimal.MaxValue;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Compares the lower-cased field: empty text and "bemerkung" give false, "kein wert
        /// vorhanden" gives true, and any other text gives null, which ReadCurrencyFile rejects.
        /// </summary>
        private bool? GetNoValue(string noValueField)
        {
            bool? returnValue = null;

           switch (noValueField.ToLower())
            {
                case "":
                    returnValue = false;
                    break;
                case "kein wert vorhanden":
                    returnValue = true;
                    break;
                case "bemerkung":
                    returnValue = false;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Copies the response body in 0x10000-byte chunks into a new MemoryStream until Read
        /// returns 0, then rewinds it. The writer is opened with leaveOpen true so disposing it
        /// does not close the MemoryStream. Any exception, including an error status raised by
        /// GetResponse, is wrapped in ExchangeRatesFileDownloadException with the series name.
        /// </summary>
        private MemoryStream DownloadFile(string url, string fileName, WebProxy proxy)
        {
            MemoryStream memoryStream = null;
            try
            {
                var httpWebRequest = WebRequest.Create(url) as HttpWebRequest;
                httpWebRequest.Proxy = proxy;
                var httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                using (BinaryReader reader = new BinaryReader(httpWebResponse.GetResponseStream()))
                {
                    memoryStream = new MemoryStream();
                    byte[] buffer = new byte[0x10000];
                    int bytesRead = 0;
                    using (BinaryWriter writer = new BinaryWriter(memoryStream, Encoding.UTF8, true))
                    {
                        do
                        {
                            bytesRead = reader.Read(buffer, 0, 0x10000);
                            writer.Write(buffer, 0, bytesRead);
                        }
                        while (bytesRead > 0);
                    }
                }
                memoryStream.Seek(0, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                throw new ExchangeRatesFileDownloadException("Unerwarteter Fehler beim Download der Währungstabelle " + fileName + Environment.NewLine + "Details:" + Environment.NewLine + ex.Message);
            }

            return memoryStream;
        }

        /// <summary>
        /// Walks the line one character at a time. A text delimiter toggles quoted mode and is
        /// dropped, and a field delimiter outside quotes ends the current field. So "a";b;"c;d"
        /// with ";" gives a, b and c;d. Null or empty text returns an empty list. Otherwise the
        /// last field is always added, so a trailing delimiter yields a final empty field.
        /// </summary>
        private List<string> Split(string text, string delimiter, string textFieldDelimiter)
        {
            List<string> returnValue = new List<string>();
            if (text != null && text.Length > 0)
            {
                bool inTextField = false;
                string field = "";
                bool addTextToField = true;

                for (int i = 0; i < text.Length; i++)
                {
                    string actText = text.Substring(i, 1);
                    addTextToField = true;
                    //Trennzeichen für Texte erreicht?
                    if (actText == textFieldDelimiter)
                    {
                        inTextField = !inTextField;
                        addTextToField = false;
                    }

                    //Feldtrenner?
                    if (!inTextField && actText == delimiter)
                    {
                        returnValue.Add(field);
                        field = "";
                        addTextToField = false;
                    }

                    if (addTextToField)
                    {
                        field += actText;
                    }

                }
                //Rest in Liste
                returnValue.Add(field);
            }

            return returnValue;
        }

        /// <summary>
        /// Copies the stream from its current position and returns the first ";", "," or tab found
        /// on a non-blank line. Lines without any of them are skipped, and ";" is returned when
        /// none is found. The source stream is left at its end, so callers must rewind it.
        /// </summary>
        private string GetDelimiter(MemoryStream memoryStream)
        {
            string returnValue = ";";

            //Memorystream kopieren
            MemoryStream tempStream = new MemoryStream();
            memoryStream.CopyTo(tempStream);
            tempStream.Seek(0, SeekOrigin.Begin);

            using (StreamReader streamReader = new StreamReader(tempStream, Encoding.UTF8))
            {
                bool delimiterFound = false;
                while (!streamReader.EndOfStream)
                {
                    string firstLine = streamReader.ReadLine();
                    if (firstLine.Trim().Length > 0)
                    {
                        for (int i = 0; i < firstLine.Length; i++)
                        {
                            string character = firstLine.Substring(i, 1);
                            switch (character)
                            {
                                case ";": delimiterFound = true; break;
                                case ",": delimiterFound = true; break;
                                case "\t": delimiterFound = true; break;
                                default: break;
                            }
                            if (delimiterFound)
                            {
                                returnValue = character;
                                break;
                            }
                        }
                        if (delimiterFound)
                        {
                            break;
                        }
                    }
                }
            }

            return returnValue;
        }

        #endregion
    }

    #endregion

    #region ExchangeRatesFileDownloadException

    /// <summary>
    /// Both exception types derive from ArgumentException, so a catch for ArgumentException also
    /// catches them.
    /// </summary>
    internal class ExchangeRatesFileDownloadException : ArgumentException
    {
        internal ExchangeRatesFileDownloadException(string message) : base(message) { }
    }

    #endregion

    #region ExchangeRatesFileContentException

    internal class ExchangeRatesFileContentException : ArgumentException
    {
        internal ExchangeRatesFileContentException(string message) : base(message) { }
    }

    #endregion

    #region ExchangeRate

    /// <summary>
    /// One day's rate for one currency, carrying the dimension read from the file header. Rate and
    /// Dimension can be changed later; Day and CurrencyCode are fixed at construction.
    /// </summary>
    internal class ExchangeRate
    {
        internal ExchangeRate
            (
                 string currencyCode
                , decimal rate
                , DateTime day
                ,int dimension
            )
        {
            CurrencyCode = currencyCode;
            Rate = rate;
            this.Day = day;
            Dimension = dimension;
        }

        internal decimal Rate { get; set; }
        internal int Dimension { get; set; }
        internal DateTime Day { get; private set; }
        internal string CurrencyCode { get; private set; }
    }

    #endregion

    #region ExchangeRates

    /// <summary>
    /// Rates for a single non-euro currency. The constructor throws for a null or blank code and
    /// for EUR in any letter case.
    /// </summary>
    internal class ExchangeRates : List<ExchangeRate>
    {
        internal ExchangeRates(string currencyCode)
        {
            if (currencyCode == null || currencyCode.Trim().Length == 0 || currencyCode.ToUpper() == "EUR")
            {
                throw new ArgumentException("UNzulässige Währungsangabe. Die Klasse muss mit einer Währung <> EUR instanziert werden!");
            }
            CurrencyCode = currencyCode;
        }

        #region AcessProperties

        internal string CurrencyCode { get; private set; }

        #endregion


        #region Methods


        /// <summary>
        /// Drops the time part and throws when the day is today. Otherwise returns the entry with
        /// the latest Day from six days before up to the day itself. For example, asking for a
        /// Monday with no entry returns the preceding Friday's rate if it is listed. Throws
        /// ArgumentException when that window holds no entry.
        /// </summary>
        internal ExchangeRate GetExchangeRate(DateTime day)
        {
            ExchangeRate returnValue = null;

            day = day.Date;
            if (day == DateTime.Now.Date)
            {
                throw new ArgumentException("Wechselkursabfrage nur bis gestern möglich!");
            }

            DateTime dateFrom = day.AddDays(-6);
            DateTime dateTo = day;

            var foundExchangeRates = (from exItem in this
                                      where exItem.Day >= dateFrom && exItem.Day <= dateTo
                                      orderby exItem.Day descending
                                      select exItem).ToList<ExchangeRate>();

            if (foundExchangeRates != null && foundExchangeRates.Count > 0)
            {
                returnValue = foundExchangeRates[0];
            }
            else
            {
                throw new ArgumentException(" Für den " + day.ToString("dd.MM.yyyy") + " sind keine Wechselkursinformationen vorhanden!");
            }

            return returnValue;
        }



        #endregion
    }

    #endregion

}
