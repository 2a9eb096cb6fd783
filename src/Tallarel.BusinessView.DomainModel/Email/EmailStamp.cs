/*
 * Binds the shared EmailStamp base to this model's User type, with error and user stamp kinds that
 * record only a recipient and message Id.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Email
{
    public abstract class EmailStamp : Core.Domain.Entity.Utils.Email.EmailStamp<User>
    {
        protected EmailStamp(User from, User to, string messageId) : base(from, to, messageId) { }
        protected EmailStamp() : base() { }
    }

    public class ErrorEmailStamp : EmailStamp
    {
        /// <summary>
        /// The sender is always passed as null; only the recipient and message Id are set.
        /// </summary>
        public ErrorEmailStamp(User to, string messageId) : base(null, to, messageId) { }

        protected ErrorEmailStamp() : base() { }
    }

    public class UserEmailStamp : EmailStamp {
        public UserEmailStamp(User to, string messageId) : base(null, to, messageId) { }
        protected UserEmailStamp() : base() { }
    }
}
