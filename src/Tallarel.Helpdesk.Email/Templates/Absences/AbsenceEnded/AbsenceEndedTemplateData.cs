/*
 * Input for absence-ended emails: link, start, end, absent and replacing users plus the inherited
 * absence id; it carries no origin user.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceEnded
{
    public class AbsenceEndedTemplateData : AAbsenceTemplateData
    {
        public Uri AbsenceUrl { get; set; }
        public User AbsentUser { get; set; }
        public DateTime End { get; set; }
        public User ReplacingUser { get; set; }
        public DateTime Start { get; set; }
    }
}
