/*
 * Absence-added email for the replacing user: Receiver is Input.ReplacingUser, so stamp and
 * References come from that user's own earlier mails about the same absence.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceAdded
{
    public class AbsenceAddedReplacingUserTemplate : AAbsenceTemplate<AbsenceAddedTemplateData>
    {
        public AbsenceAddedReplacingUserTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.ReplacingUser;
    }
}
