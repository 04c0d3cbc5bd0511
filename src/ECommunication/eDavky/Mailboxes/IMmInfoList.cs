/*
 * Holds mailbox message records as a main array and a separate additional array.
 */
namespace ECommunication.eDavky.Mailboxes
{
  public interface IMmInfoList
  {
    IMailboxMessageInfoRecord[] Items { get; }
    IMailboxMessageInfoRecord[] AdditionalItems { get; }
  }
}
