/*
 * Bundles a mailbox message filter with an array of sort descriptors into one serializable list
 * state.
 */
using System.Runtime.Serialization;

namespace ECommunication.eDavky.Mailboxes
{
    [DataContract(Namespace = "http://cz.valvivex.com/")]
    public class MnListStatusDto
    {
        [DataMember]
        public MailboxMessageFilterDto Filter { get; set; }

        [DataMember]
        public ListSortDescriptorDto[] Order { get; set; }
    }
}
