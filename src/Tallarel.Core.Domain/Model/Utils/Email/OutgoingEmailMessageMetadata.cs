using System.Net.Mail;

namespace Tallarel.Core.Domain.Model.Utils.Email
{
  /// <summary>
  ///   Service n-lib representation of outgoing email message metadata
  /// </summary>
  public class OutgoingEmailMessageMetadata
  {
    /// <summary>
    /// Delivery data for a message whose body is built separately; the addressee is a parsed
    /// MailAddress.
    /// </summary>
    public MailAddress Addressee { get; set; }

    public MailAttachment[] Attachments { get; set; }

    public AutoSubmitted AutoSubmitted { get; set; }

    public string[] InReplyTo { get; set; }

    public string MessageId { get; set; }

    public string[] References { get; set; }
  }
}
