/*
 * Input for absence-started emails: link, start, end, absent and replacing users plus the
 * inherited absence id; it carries no origin user.
 */
using System;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceStarted
{
    public class AbsenceStartedTemplateData : AAbsenceTemplateData
    {
        public Uri AbsenceUrl { get; set; }
        public DomainModel.Users.User AbsentUser { get; set; }
        public DateTime End { get; set; }
        public DomainModel.Users.User ReplacingUser { get; set; }
        public DateTime Start { get; set; }
    }
}
