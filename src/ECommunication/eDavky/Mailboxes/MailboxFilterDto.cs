using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Parametry zpráv poštovních schránek
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MailboxFilterDto
    {
        /// <summary>
        /// Null when the client does not send it, because these are plain fields.
        /// </summary>
        [DataMember]
        public String HICCode;

        /// <summary>
        /// True ... vznåt prázdné schránky bez zpráv
        /// </summary>
        [DataMember]
        public Boolean IncludeEmptyMailboxes;

        [DataMember]
        public String MailboxID;
    }
}
