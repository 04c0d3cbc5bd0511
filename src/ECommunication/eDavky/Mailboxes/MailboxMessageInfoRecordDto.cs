/*
 * Carries one mailbox message's metadata as public serializable fields and also exposes those
 * fields through IMailboxMessageInfoRecord by explicit implementation, so interface callers see
 * properties while the serializer works on the fields. Through the interface only IsDeleted, IsNew
 * and IsRead can be written, and those setters write straight into the same fields; every other
 * member is read-only there. Each interface member reads its field at call time, so a later change
 * to a field shows through the interface at once.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Data related to a mailbox message
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MailboxMessageInfoRecordDto : IMailboxMessageInfoRecord
    {
        #region [ Properties ]
        /// <summary>
        /// These public fields, not the interface members, are what the data contract serializes,
        /// and any code holding the concrete type can still write them.
        /// </summary>
        [DataMember]
        public DateTime Created;

        [DataMember]
        public String Creator;

        [DataMember]
        public DateTime Delivered;

        [DataMember]
        public Boolean HasAttachments;

        [DataMember]
        public String HICCode;

        [DataMember]
        public Boolean IsDeleted;

        [DataMember]
        public Boolean IsNew;

        [DataMember]
        public Boolean IsRead;

        [DataMember]
        public String MailboxID;

        [DataMember]
        public String MailboxName;

        [DataMember]
        public String MessageID;

        [DataMember]
        public String Notice;

        [DataMember]
        public String SubmissionID;

        [DataMember]
        public String Text;

        [DataMember]
        public String UniqueID;
        #endregion


        #region [ Explicit interface implementation IMailboxMessageInfoRecord ]
        /// <summary>
        /// Explicit implementation keeps these members off the class's public surface; they are
        /// reachable only through an IMailboxMessageInfoRecord reference, and inside them
        /// this.Created names the field, not the interface member.
        /// </summary>
        DateTime IMailboxMessageInfoRecord.Created
        {
            get { return this.Created; }
        }

        string IMailboxMessageInfoRecord.Creator
        {
            get { return this.Creator; }
        }

        DateTime IMailboxMessageInfoRecord.Delivered
        {
            get { return this.Delivered; }
        }

        bool IMailboxMessageInfoRecord.HasAttachments
        {
            get { return this.HasAttachments; }
        }

        string IMailboxMessageInfoRecord.HICCode
        {
            get { return this.HICCode; }
        }

        /// <summary>
        /// Writable through the interface, so marking a message deleted via
        /// IMailboxMessageInfoRecord changes the serialized IsDeleted field directly.
        /// </summary>
        bool IMailboxMessageInfoRecord.IsDeleted
        {
            get { return this.IsDeleted; }
            set { this.IsDeleted = value; }
        }

        bool IMailboxMessageInfoRecord.IsNew
        {
            get { return this.IsNew; }
            set { this.IsNew = value; }
        }

        bool IMailboxMessageInfoRecord.IsRead
        {
            get { return this.IsRead; }
            set { this.IsRead = value; }
        }

        string IMailboxMessageInfoRecord.MailboxID
        {
            get { return this.MailboxID; }
        }

        string IMailboxMessageInfoRecord.MailboxName
        {
            get { return this.MailboxName; }
        }

        string IMailboxMessageInfoRecord.MessageID
        {
            get { return this.MessageID; }
        }

        string IMailboxMessageInfoRecord.Notice
        {
            get { return this.Notice; }
        }

        string IMailboxMessageInfoRecord.SubmissionID
        {
            get { return this.SubmissionID; }
        }

        string IMailboxMessageInfoRecord.Text
        {
            get { return this.Text; }
        }

        string IMailboxMessageInfoRecord.UniqueID
        {
            get { return this.UniqueID; }
        }
        #endregion
    }
}
