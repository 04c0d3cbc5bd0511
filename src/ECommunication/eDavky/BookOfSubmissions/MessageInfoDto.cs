/*
 * Identifies one message of a submission by message and submission ID and records whether it has
 * been read, as a serializable contract.
 */
using System;
using System.Runtime.Serialization;

namespace ECommunication.eDavky.BookOfSubmissions
{
    /// <summary>
    /// Zpráva podání Book of Submission
    /// </summary>
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MessageInfoDto
    {
        [DataMember]
        public Boolean IsRead;
        
        [DataMember]
        public String MessageID;

        [DataMember]
        public String SubmissionID;
    }
}
