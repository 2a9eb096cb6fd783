/*
 * Absence-removed email for the absent user: the class only picks Input.AbsentUser as Receiver,
 * and the base class threads the message by that user and absence id.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceRemoved
{
    public class AbsenceRemovedAbsentUserTemplate : AAbsenceTemplate<AbsenceRemovedTemplateData>
    {
        public AbsenceRemovedAbsentUserTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.AbsentUser;
    }
}
