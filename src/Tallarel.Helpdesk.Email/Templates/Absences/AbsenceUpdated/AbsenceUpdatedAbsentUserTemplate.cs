/*
 * Absence-updated email for the absent user: the class only sets Receiver to Input.AbsentUser, and
 * the base class threads by that user and absence id.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceUpdated
{
    public class AbsenceUpdatedAbsentUserTemplate : AAbsenceTemplate<AbsenceUpdatedTemplateData>
    {
        public AbsenceUpdatedAbsentUserTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.AbsentUser;
    }
}
