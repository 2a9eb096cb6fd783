/*
 * Absence-ended email for the replacing user: Receiver is Input.ReplacingUser, so the base class
 * keys the stamp and thread lookup to that user and the absence id.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceEnded
{
    public class AbsenceEndedReplacingUserTemplate : AAbsenceTemplate<AbsenceEndedTemplateData>
    {
        public AbsenceEndedReplacingUserTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.ReplacingUser;
    }
}
