/*
 * Criteria for selecting mailbox messages: per-mailbox filters, message, submission and unique
 * IDs, a year string, an include-deleted flag and three integer criteria.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    /// <summary>
    /// Parametry zpráv poštovních schránek
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MailboxMessageFilterDto
    {
        /// <summary>
        /// Attachments, New and Read are integers rather than Booleans; this class does not fix
        /// what their values mean.
        /// </summary>
        [DataMember]
        public int Attachments;
        
        /// <summary>
        /// True to include deleted messages
        /// </summary>
        [DataMember]
        public Boolean IncludeDeleted;
        
        [DataMember]
        public MailboxFilterDto[] MailboxFilters;


        [DataMember]
        public String MessageID;

        [DataMember]
        public int New;

        [DataMember]
        public int Read;

        [DataMember]
        public String SubmissionID;

        [DataMember]
        public String UniqueID;

        [DataMember]
        public String Year;
    }
}
