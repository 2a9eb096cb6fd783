/*
 * Stamps an outgoing error email to one user, with the sender passed to the base as null and no
 * extra data.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public class ErrorEmailStamp : EmailStamp
    {
        public ErrorEmailStamp(User to, string messageId) : base(EmailStampDirection.Outgoing, null, to, messageId)
        {
        }

        protected ErrorEmailStamp()
        {
        }
    }
}
