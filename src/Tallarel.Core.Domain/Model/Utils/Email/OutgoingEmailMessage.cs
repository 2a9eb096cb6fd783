namespace Tallarel.Core.Domain.Model.Utils.Email
{
  /// <summary>
  ///   Service n-lib representation of outgoing email message
  /// </summary>
  public class OutgoingEmailMessage : AEmailMessage
  {
    /// <summary>
    /// One recipient only, together with the auto-submitted marker.
    /// </summary>
    public AutoSubmitted AutoSubmitted { get; set; }

    public string To { get; set; }
  }
}
