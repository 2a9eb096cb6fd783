/*
 * Absence-removed email for the replacing user: Receiver is Input.ReplacingUser, so stamp and
 * References are built from that user's earlier mails about this absence.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceRemoved
{
    public class AbsenceRemovedReplacingUserTemplate : AAbsenceTemplate<AbsenceRemovedTemplateData>
    {
        public AbsenceRemovedReplacingUserTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.ReplacingUser;
    }
}
