using System;

namespace Ixnovia.Application.ELODatevCommunicator
{
    #region Ausnahmen der Lizenzprüfung

    /// <summary>
    /// Es liegt keine Lizenzdatei vor.
    /// </summary>
    internal class NoLicInfoAvailableException : ApplicationException
    {
    }

    /// <summary>
    /// Die Lizenzdatei kann nicht gelesen oder entschlüsselt werden.
    /// </summary>
    internal class LicenceFileDamagedException : ApplicationException
    {
    }

    /// <summary>
    /// Der Webservice für die Lizenzprüfung meldet einen Fehler.
    /// </summary>
    internal class WebAuthentificationException : ApplicationException
    {
        internal WebAuthentificationException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Der Kunde der Lizenzdatei ist beim Lizenzserver nicht bekannt.
    /// </summary>
    internal class UnknownCustomerException : ApplicationException
    {
    }

    /// <summary>
    /// Die Lizenz ist abgelaufen.
    /// </summary>
    internal class LicenceDateExceededException : ApplicationException
    {
        internal LicenceDateExceededException(DateTime expirationDate)
        {
            this.ExpirationDate = expirationDate;
        }

        internal DateTime ExpirationDate { get; private set; }
    }

    /// <summary>
    /// Die Lizenz gilt nur bis zu einer älteren Programmversion.
    /// </summary>
    internal class LicenceVersionExceededException : ApplicationException
    {
        internal LicenceVersionExceededException(string limitVersion) : base("Lizenz gültig bis Version " + limitVersion)
        {
        }
    }

    /// <summary>
    /// Der Lizenzüberbrückungscode kann nicht entschlüsselt werden.
    /// </summary>
    internal class LicenceBridgingCodeIsInvalidException : ApplicationException
    {
    }

    /// <summary>
    /// Der Lizenzüberbrückungscode ist abgelaufen.
    /// </summary>
    internal class LicenceBridgingCodeTimeExceededException : ApplicationException
    {
    }

    #endregion
}
