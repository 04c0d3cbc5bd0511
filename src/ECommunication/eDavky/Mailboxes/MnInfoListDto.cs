/*
 * Holds mailbox message info records in two serializable arrays and exposes both through
 * IMmInfoList.
 */
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MnInfoListDto : IMmInfoList
    {
        [DataMember]
        public MailboxMessageInfoRecordDto[] AdditionalItems;

        [DataMember]
        public MailboxMessageInfoRecordDto[] Items;

        /// <summary>
        /// Hands back the same array through C# array covariance, not a copy; storing a different
        /// IMailboxMessageInfoRecord implementation into it throws ArrayTypeMismatchException.
        /// </summary>
        IMailboxMessageInfoRecord[] IMmInfoList.AdditionalItems
        {
            get { return this.AdditionalItems; }
        }

        IMailboxMessageInfoRecord[] IMmInfoList.Items
        {
            get { return this.Items; }
        }
    }
}
