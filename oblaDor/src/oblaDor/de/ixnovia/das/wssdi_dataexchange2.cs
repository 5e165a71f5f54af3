namespace oblaDor.de.ixnovia.das
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "wssdi_dataexchange2SoapBinding", Namespace = "http://das.dataexchange.example/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MyGetProblemTracesResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DBResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SystemTestResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SystemTestResult2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XMLShortch))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReadCompleteStatementsResponseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SystemTestResult3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(chainresult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SystemTestResult1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResultBookingData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneralCustomerData1))]
    public partial class wssdi_dataexchange2 : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
        public event GetCustomersCompletedEventHandler GetCustomersCompleted;

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
        public event GetNewMandateIDCompletedEventHandler GetNewMandateIDCompleted;

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
        public event IsValidUserCompletedEventHandler IsValidUserCompleted;

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
        public event ReadBookingDataCompletedEventHandler ReadBookingDataCompleted;

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
        public event RequestAuthCompletedEventHandler RequestAuthCompleted;

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
        public event ResetBookingDataCompletedEventHandler ResetBookingDataCompleted;

        /// <remarks/>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
        public event WriteBookingDataCompletedEventHandler WriteBookingDataCompleted;
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetCustomersCompletedEventHandler(object sender, GetCustomersCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void GetNewMandateIDCompletedEventHandler(object sender, GetNewMandateIDCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void IsValidUserCompletedEventHandler(object sender, IsValidUserCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void ReadBookingDataCompletedEventHandler(object sender, ReadBookingDataCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void RequestAuthCompletedEventHandler(object sender, RequestAuthCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void ResetBookingDataCompletedEventHandler(object sender, ResetBookingDataCompletedEventArgs e);

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3752.0")]
    public delegate void WriteBookingDataCompletedEventHandler(object sender, WriteBookingDataCompletedEventArgs e);
}
