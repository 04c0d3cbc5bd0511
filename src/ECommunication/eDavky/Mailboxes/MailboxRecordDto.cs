/*
 * Describes one mailbox as a serializable contract: its ID and unique ID, a HIC code, a
 * description and the name shown in the overview.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Mailbox data
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MailboxRecordDto
    {
        [DataMember]
        public String Description;

        [DataMember]
        public String HICCode;

        [DataMember]
        public String MailboxID;

        /// <summary>
        /// Název schránky zobrazený v přehledu
        /// </summary>
        [DataMember]
        public String Name;

        [DataMember]
        public String UniqueID;
    }
}
