/*
 * COM-visible view of one mailbox message, giving its identifiers, creator, delivery and creation
 * times, text and attachment flag. Only the read, deleted and new flags can be written.
 */
using System;
using System.Runtime.InteropServices;

namespace ECommunication.eDavky.Mailboxes
{
  [ComVisible(true)]
  [Guid("193FDFCC-EB9A-4230-BD25-A921A6B81092")]
  public interface IMailboxMessageInfoRecord
  {
    string UniqueID { get; }
    string MessageID { get; }
    string Creator { get; }
    DateTime Delivered { get; }
    DateTime Created { get; }
    string Notice { get; }
    string Text { get; }
    bool HasAttachments { get; }
    bool IsRead { get; set; }
    bool IsDeleted { get; set; }
    bool IsNew { get; set; }
    string SubmissionID { get; }
    string HICCode { get; }
    string MailboxID { get; }
    string MailboxName { get; }
  }
}
