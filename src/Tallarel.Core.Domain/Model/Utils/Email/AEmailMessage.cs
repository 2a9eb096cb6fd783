/*
 * Defines the fields shared by the incoming and outgoing message types. The class is abstract, so
 * only derived types are built, and each collection stays null until set.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Entity.Utils.Email;

namespace Tallarel.Core.Domain.Model.Utils.Email
{
  /// <summary>
  ///   Service n-lib representation of email message
  /// </summary>
  public abstract class AEmailMessage
  {
    public IEnumerable<MailAttachment> Attachments { get; set; }

    public string Content { get; set; }

    public IEnumerable<string> InReplyTo { get; set; }

    public string MessageId { get; set; }

    public IEnumerable<string> References { get; set; }

    public string Subject { get; set; }
  }
}
