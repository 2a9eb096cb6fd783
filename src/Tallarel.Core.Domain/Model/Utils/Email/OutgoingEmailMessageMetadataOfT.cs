using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Core.Domain.Model.Utils.Email
{
  /// <summary>
  ///   Service n-lib representation of outgoing email message metadata with email stamp
  /// </summary>
  public class OutgoingEmailMessageMetadata<TEmailStamp, TUser> : OutgoingEmailMessageMetadata
    where TEmailStamp : EmailStamp<TUser> where TUser : CoreUser
  {
    /// <summary>
    /// Adds the stamp for the user the message concerns.
    /// </summary>
    public TEmailStamp EmailStamp { get; set; }
  }
}
