using System.Collections.Generic;

namespace Tallarel.Core.Domain.Model.Utils.Email
{
  /// <summary>
  ///   Service n-lib representation of incoming email message
  /// </summary>
  public class IncomingEmailMessage : AEmailMessage
  {
    /// <summary>
    /// Carries both the plain Content and an HTML body, as received.
    /// </summary>
    public IEnumerable<string> Cc { get; set; }

    public string ContentHtml { get; set; }

    public string From { get; set; }

    public IEnumerable<string> To { get; set; }
  }
}
