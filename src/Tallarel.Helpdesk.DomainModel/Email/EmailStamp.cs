/*
 * Adds a Direction to the generic EmailStamp over User. Sender, recipient and message id go to the
 * base constructor, and the direction is stored after it runs.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public abstract class EmailStamp : EmailStamp<User>
    {
        protected EmailStamp(EmailStampDirection direction, User from, User to, string messageId)
            : base(from, to, messageId)
        {
            Direction = direction;
        }

        protected EmailStamp()
        {
        }

        public EmailStampDirection Direction { get; set; }
    }
}
