namespace Ixnovia.Company.Datev.Communicator
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Newtonsoft.Json;
    using RestSharp;
    using RestSharp.Authenticators;

    /// <summary>
    /// Ereignisdaten einer API-Aktion (Anfrage an bzw. Antwort von der DATEV-API)
    /// </summary>
    public class APIActionEventArgs : EventArgs
    {
        public APIActionEventArgs(string action)
        {
            this.Action = action;
        }

        /// <summary>
        /// Text der Aktion: Methode und URL (mit Inhalt) bzw. Status und Inhalt der Antwort
        /// </summary>
        public string Action { get; private set; }
    }

    /// <summary>
    /// Ereignisdaten für die Fortschrittsanzeige eines Vorgangs
    /// </summary>
    public class ProcessEventArgs : EventArgs
    {
        public int Minimum { get; internal set; }
        public int Maximum { get; internal set; }
        public int Step { get; internal set; }
        public string Message { get; internal set; } = "";
    }

    /// <summary>
    /// Verbindung zur DATEV-API (DATEVconnect): Anmeldung, Abruf und Versand der Daten.
    /// Die fachlichen Aufrufe der Buchhaltung stehen im AccountingCommunicator.
    /// </summary>
    public class Communicator
    {
        #region Variablen
        private string _userName;
        private string _password;
        private string _baseUrl;
        private Accounting.Communicator _accountingCommunicator;
        #endregion

        #region Ereignisse
        /// <summary>Jede Anfrage und jede Antwort, wenn EnableAPIActionEvents gesetzt ist</summary>
        public event EventHandler<APIActionEventArgs> APIAction;
        public event EventHandler<ProcessEventArgs> ProcessInit;
        public event EventHandler<ProcessEventArgs> ProcessProgress;
        public event EventHandler ProcessComplete;
        public event EventHandler ProcessFailed;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="userName">Benutzer der DATEV-API</param>
        /// <param name="password">Passwort des Benutzers</param>
        /// <param name="baseUrl">Basis-URL der DATEV-API, z.B. https://server:58452/datev/api/</param>
        public Communicator(string userName, string password, string baseUrl)
        {
            this._userName = userName;
            this._password = password;
            this._baseUrl = baseUrl;
        }
        #endregion

        #region Eigenschaften
        /// <summary>Proxy für die Verbindung (null: keiner)</summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>Fehler des SSL-Zertifikats übergehen</summary>
        public bool IgnoreSSLErrors { get; set; }

        /// <summary>Zeitlimit eines Aufrufs in Sekunden (0: Vorgabe von RestSharp)</summary>
        public int TimeOut { get; set; }

        /// <summary>Löst für jede Anfrage und Antwort das Ereignis APIAction aus</summary>
        public bool EnableAPIActionEvents { get; set; }

        /// <summary>Aufrufe der DATEV-Buchhaltung (accounting/v1)</summary>
        public Accounting.Communicator AccountingCommunicator
        {
            get
            {
                if (this._accountingCommunicator == null)
                {
                    this._accountingCommunicator = new Accounting.Communicator(this);
                }
                return this._accountingCommunicator;
            }
        }
        #endregion

        #region Methoden

        #region TestConnection
        /// <summary>
        /// Prüft die Verbindung mit Abruf der Buchhaltungsmandanten
        /// </summary>
        /// <returns>"OK" oder der Fehlertext</returns>
        public string TestConnection()
        {
            try
            {
                this.ApiGet<Accounting.AccountingClient>(0, "", "accounting/v1/clients", null, 0);
                return "OK";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region ApiGet / ApiPost
        /// <summary>
        /// Liest eine Liste von Objekten; mit pageSize > 0 seitenweise (top/skip), bis eine Seite nicht mehr voll ist.
        /// </summary>
        public List<T> ApiGet<T>(int step, string message, string relativeUrl, List<KeyValuePair<string, string>> queryParams, int pageSize) where T : new()
        {
            List<T> result = new List<T>();
            RestClient client = this.GetClient();
            RestSharp.Serialization.Json.JsonSerializer deserializer = new RestSharp.Serialization.Json.JsonSerializer();
            int skip = 0;
            while (true)
            {
                this.OnProcessProgress(step, message);
                RestRequest request = new RestRequest(relativeUrl, Method.GET);
                if (queryParams != null)
                {
                    foreach (KeyValuePair<string, string> queryParam in queryParams)
                    {
                        request.AddQueryParameter(queryParam.Key, queryParam.Value);
                    }
                }
                if (pageSize > 0)
                {
                    request.AddQueryParameter("top", pageSize.ToString());
                    request.AddQueryParameter("skip", skip.ToString());
                }
                IRestResponse response = this.Execute(client, request, null);
                List<T> page = deserializer.Deserialize<List<T>>(response) ?? new List<T>();
                result.AddRange(page);
                if (pageSize <= 0 || page.Count < pageSize)
                {
                    break;
                }
                skip += pageSize;
            }
            return result;
        }

        /// <summary>
        /// Sendet ein Objekt (mit Newtonsoft.Json serialisiert) an die API
        /// </summary>
        public void ApiPost(int step, string message, string relativeUrl, object dataToSend)
        {
            this.OnProcessProgress(step, message);
            string body = JsonConvert.SerializeObject(dataToSend, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
            RestRequest request = new RestRequest(relativeUrl, Method.POST);
            request.AddParameter("application/json", body, ParameterType.RequestBody);
            this.Execute(this.GetClient(), request, body);
        }

        private RestClient GetClient()
        {
            RestClient client = new RestClient(this._baseUrl);
            client.Authenticator = new HttpBasicAuthenticator(this._userName, this._password);
            if (this.Proxy != null)
            {
                client.Proxy = this.Proxy;
            }
            if (this.TimeOut > 0)
            {
                client.Timeout = this.TimeOut * 1000;
            }
            if (this.IgnoreSSLErrors)
            {
                client.RemoteCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;
            }
            return client;
        }

        /// <summary>
        /// Führt die Anfrage aus; Fehler der Verbindung oder der API werden mit dem Fehlertext des Servers geworfen.
        /// </summary>
        private IRestResponse Execute(RestClient client, RestRequest request, string body)
        {
            this.OnAPIAction(request.Method.ToString() + " " + client.BuildUri(request).ToString() + (body != null ? Environment.NewLine + body : ""));
            IRestResponse response = client.Execute(request);
            this.OnAPIAction((int)response.StatusCode + " " + response.StatusDescription + Environment.NewLine + response.Content);
            if (response.ResponseStatus != ResponseStatus.Completed)
            {
                throw new System.ApplicationException("Keine Verbindung zur DATEV-API: " + response.ErrorMessage);
            }
            if (!response.IsSuccessful)
            {
                throw new System.ApplicationException("Fehler der DATEV-API (" + (int)response.StatusCode + " " + response.StatusDescription + "): " + response.Content);
            }
            return response;
        }
        #endregion

        #region Ereignisse auslösen
        private void OnAPIAction(string action)
        {
            if (this.EnableAPIActionEvents && this.APIAction != null)
            {
                this.APIAction(this, new APIActionEventArgs(action));
            }
        }

        internal void OnProcessInit(int minimum, int maximum, string message)
        {
            this.ProcessInit?.Invoke(this, new ProcessEventArgs() { Minimum = minimum, Maximum = maximum, Message = message });
        }

        internal void OnProcessProgress(int step, string message)
        {
            this.ProcessProgress?.Invoke(this, new ProcessEventArgs() { Step = step, Message = message });
        }

        internal void OnProcessComplete()
        {
            this.ProcessComplete?.Invoke(this, EventArgs.Empty);
        }

        internal void OnProcessFailed()
        {
            this.ProcessFailed?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #endregion
    }
}
