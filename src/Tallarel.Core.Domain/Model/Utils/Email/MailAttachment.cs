using Tallarel.Core.Domain.Entity.Utils.Email;

namespace Tallarel.Core.Domain.Model.Utils.Email
{
  /// <summary>
  ///   Service n-lib representation of email message attachment
  /// </summary>
  public class MailAttachment
  {
    /// <summary>
    /// Attachment data held as a string, together with its MIME headers.
    /// </summary>
    public string Content { get; set; }

    public ContentDisposition ContentDisposition { get; set; }

    public string ContentId { get; set; }

    public string ContentType { get; set; }

    public string Filename { get; set; }
  }
}
