/*
 * Holds a full mailbox message as a serializable contract: the same metadata fields as
 * MailboxMessageInfoRecordDto plus the message content in RawBytes.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Data related to a mailbox message
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MailboxMessageRecordDto
    {
        [DataMember]
        public System.DateTime Created;

        [DataMember]
        public string Creator;

        [DataMember]
        public System.DateTime Delivered;

        [DataMember]
        public Boolean HasAttachments;

        [DataMember]
        public string HICCode;

        [DataMember]
        public Boolean IsDeleted;

        [DataMember]
        public Boolean IsNew;

        [DataMember]
        public Boolean IsRead;

        [DataMember]
        public string MailboxID;

        [DataMember]
        public string MailboxName;

        [DataMember]
        public string MessageID;

        [DataMember]
        public string Notice;

        /// <summary>
        /// RawBytes is the one field MailboxMessageInfoRecordDto lacks; this class implements no
        /// interface, so its data is reached only through the public fields.
        /// </summary>
        [DataMember]
        public byte[] RawBytes;

        [DataMember]
        public string SubmissionID;

        [DataMember]
        public string Text;

        [DataMember]
        public string UniqueID;
    }
}
