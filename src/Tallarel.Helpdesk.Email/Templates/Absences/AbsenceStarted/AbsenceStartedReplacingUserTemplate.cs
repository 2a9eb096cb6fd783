/*
 * Absence-started email for the replacing user: Receiver is Input.ReplacingUser, so the base class
 * stamps and threads this message by that user and the absence id.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceStarted
{
    public class AbsenceStartedReplacingUserTemplate : AAbsenceTemplate<AbsenceStartedTemplateData>
    {
        public AbsenceStartedReplacingUserTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.ReplacingUser;
    }
}
