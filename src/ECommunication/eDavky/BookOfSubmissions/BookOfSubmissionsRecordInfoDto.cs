/*
 * Describes one Book of Submissions record as a serializable contract: creator and creation time,
 * the parties' codes, invoice and period data, an integer state and request type, the total amount
 * and the attached messages.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    /// <summary>
    /// Data related to a submission  notation in Book of Submissions
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class BookOfSubmissionsRecordInfoDto
    {
        /// <summary>
        /// The DateTime fields are value types, so an unset date arrives as default(DateTime)
        /// rather than null.
        /// </summary>
        [DataMember]
        public System.DateTime Created;

        [DataMember]
        public string Creator;

        [DataMember]
        public string HCPCode;

        [DataMember]
        public string HCPPersonName;

        [DataMember]
        public string HICCode;

        [DataMember]
        public string InvoiceNumber;

        [DataMember]
        public BookOfSubmissionMessagesDto Messages;

        [DataMember]
        public System.DateTime PeriodFrom;

        [DataMember]
        public System.DateTime PeriodTo;

        [DataMember]
        public int RequestType;

        [DataMember]
        public System.DateTime SentDate;

        /// <summary>
        /// State and RequestType are raw integers with no enum type in this contract.
        /// </summary>
        [DataMember]
        public int State;

        [DataMember]
        public string SubmissionID;

        [DataMember]
        public decimal TotalSum;

        [DataMember]
        public string UniqueID;

        [DataMember]
        public string UserDescription;
    }
}
