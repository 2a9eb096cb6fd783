/*
 * Records an outgoing email about an absence. The base receives Outgoing direction and a null
 * sender, and AbsenceId keeps the absence's Guid rather than a navigation reference.
 */
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using System;

namespace Tallarel.Helpdesk.DomainModel.Email
{
    public class AbsenceEmailStamp : EmailStamp
    {
        public AbsenceEmailStamp(User to, string messageId, Guid absenceId)
            : base(EmailStampDirection.Outgoing, null, to, messageId)
        {
            AbsenceId = absenceId;
        }

        protected AbsenceEmailStamp()
        {
        }

        public Guid AbsenceId { get; protected set; }
    }
}
