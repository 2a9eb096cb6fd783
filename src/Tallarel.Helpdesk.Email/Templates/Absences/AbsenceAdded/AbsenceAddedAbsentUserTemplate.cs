/*
 * Absence-added email for the absent user: the class only sets Receiver to Input.AbsentUser, so
 * the base class stamps and threads this message by that user and the absence id.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceAdded
{
    public class AbsenceAddedAbsentUserTemplate : AAbsenceTemplate<AbsenceAddedTemplateData>
    {
        public AbsenceAddedAbsentUserTemplate(IEmailDbContext emailStampRepository, MessageIdGenerator messageIdGenerator) : base(emailStampRepository, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.AbsentUser;
    }
}
