/*
 * Holds what Validate reports back: the limit date, the normalised version limit and the server
 * time. Fields that a bridged licence never fills keep the constructor defaults, DateTime.MinValue
 * and an empty string.
 */
using System;

namespace Ixnovia.Application.ELODatevCommunicator
{
    class LicenceValidateResult
    {
        internal LicenceValidateResult()
        {
            this.LimitDate = new DateTime();
            this.LimitVersion = "";
            this.ServerDateDateTime = new DateTime();
        }


        internal DateTime LimitDate
        {
            get;
            set;
        }

        internal string LimitVersion
        {
            get;
            set;
        }

        internal DateTime ServerDateDateTime
        {
            get;
            set;
        }

    }
}
