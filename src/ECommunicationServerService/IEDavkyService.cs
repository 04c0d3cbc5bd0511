/*
 * WCF contract for the book of submissions and the mailboxes. Lookup lists come back as plain
 * string arrays. Record listings take a status DTO plus a ListSelectorDto and return a list DTO.
 * Mailbox and message loads take a filter DTO and return arrays of record DTOs.
 */
using System.ServiceModel;
using ECommunication.eDavky.BookOfSubmissions;
using ECommunication.eDavky.Mailboxes;
using ECommunication.eDavky;

namespace ECommunicationServerService
{
    [ServiceContract(Namespace = "http://cz.vendor.example/")]
    public interface IEDavkyService
    {
        // Book of Submissions

        [OperationContract]
        string[] BookOfSubmissionsLoadHCPCodes();
        [OperationContract]
        string[] BookOfSubmissionsLoadHCPPeople();
        [OperationContract]
        string[] BookOfSubmissionsLoadHICCodes();
        /// <summary>
        /// The same ListSelectorDto type also drives MailboxesLoadInfoRecords, while each area has
        /// its own status DTO.
        /// </summary>
        [OperationContract]
        BosInfoListDto BookOfSubmissionsLoadInfoRecords(BosListStatusDto status, ListSelectorDto selector);
        [OperationContract]
        string[] BookOfSubmissionsLoadYears();

        // Mailboxes

        [OperationContract]
        MnInfoListDto MailboxesLoadInfoRecords(MnListStatusDto status, ListSelectorDto selector);
        [OperationContract]
        MailboxRecordDto[] MailboxesLoadMailboxes(MailboxFilterDto filterDto);
        [OperationContract]
        MailboxMessageRecordDto[] MailboxesLoadMessages(MailboxMessageFilterDto filterDto);
        /// <summary>
        /// Mirrors BookOfSubmissionsLoadYears for the mailbox side.
        /// </summary>
        [OperationContract]
        string[] MailboxesLoadYears();
    }
}
