/*
 * Absence-ended email for the absent user: setting Receiver to Input.AbsentUser is its only
 * change, so stamping and threading use that user with the absence id.
 */
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using User = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceEnded
{
    public class AbsenceEndedAbsentUserTemplate : AAbsenceTemplate<AbsenceEndedTemplateData>
    {
        public AbsenceEndedAbsentUserTemplate(IEmailDbContext emailDbContext, MessageIdGenerator messageIdGenerator) : base(emailDbContext, messageIdGenerator)
        {
        }

        protected override User Receiver => Input.AbsentUser;
    }
}
