/*
 * Filter criteria for listing Book of Submissions records, sent as a data contract: text fields
 * such as Creator, HCPCode, HICCode and the identifiers, one Boolean flag per submission state,
 * and an integer submission type.
 */
using System;
using System.Runtime.Serialization;
using ECommunication.eDavky;

namespace ECommunication.eDavky.BookOfSubmissions
{
    /// <summary>
    /// Zakladni vyfiltrovani seznamu pohledu v Book of submission
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class BookOfSubmissionsFilterDto
    {
        #region [ Properties ]

        [DataMember]
        public String Creator { get; set; }

        [DataMember]
        public String HCPCode { get; set; }

        [DataMember]
        public String HCPPersonName { get; set; }

        [DataMember]
        public String HICCode { get; set; }

        /// <summary>
        /// The State flags are independent Booleans, so any combination, including none, can be
        /// sent; how they combine is decided by whoever reads the filter.
        /// </summary>
        [DataMember]
        public Boolean StateCancelledByUser { get; set; }

        [DataMember]
        public Boolean StateDeleted { get; set; }

        [DataMember]
        public Boolean StateManuallyMarkedAsSent { get; set; }

        [DataMember]
        public Boolean StatePartiallySentOK { get; set; }

        [DataMember]
        public Boolean StateReadyToSend { get; set; }

        [DataMember]
        public Boolean StateSavedToDisk { get; set; }

        [DataMember]
        public Boolean StateSendingFailed { get; set; }

        [DataMember]
        public Boolean StateSentOK { get; set; }

        [DataMember]
        public Boolean StateServerReturnedError { get; set; }

        [DataMember]
        public String SubmissionID { get; set; }

        [DataMember]
        public String UniqueID { get; set; }

        /// <summary>
        /// Year is a string rather than a number, so it travels exactly as given, including null or
        /// empty.
        /// </summary>
        [DataMember]
        public String Year { get; set; }

        [DataMember]
        public int SubmissionType { get; set; }
        #endregion
    }
}
