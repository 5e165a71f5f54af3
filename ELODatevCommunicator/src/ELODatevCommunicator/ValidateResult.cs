using System;

namespace Ixnovia.Application.ELODatevCommunicator
{
    class ValidateResult
    {
        internal ValidateResult()
        {
            this.MessageID = -1;
            this.InvalidFieldName = "";
        }
        /// <summary>
        /// ID der Meldung
        /// </summary>
        internal int MessageID { get; set; }
        /// <summary>
        /// Array der Meldungsparameter
        /// </summary>
        internal string[] MsgParams { get; set; }
        /// <summary>
        /// Objekt, bei dem der Fehler aufgetreten ist
        /// </summary>
        internal object LogicObject { get; set; }
        /// <summary>
        /// Name des fehlerhaften Feldes
        /// </summary>
        internal string InvalidFieldName { get; set; }
        /// <summary>
        /// Gibt an, dass nicht validiert werden soll.
        /// </summary>
        internal bool IsNotToBeValidated { get; set; }
    }
}
