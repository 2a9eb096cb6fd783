/*
 * Stamps an outgoing email to a user with a null sender and nothing beyond the base stamp's
 * recipient and message id.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public class UserEmailStamp : EmailStamp
    {
        public UserEmailStamp(User to, string messageId) : base(EmailStampDirection.Outgoing, null, to, messageId)
        {
        }

        protected UserEmailStamp()
        {
        }
    }
}
