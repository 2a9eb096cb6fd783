/*
 * Input for absence-updated emails: link, start, end, absent, origin and replacing users, plus
 * OldReplacingUser, the receiver of the old-replacing-user template.
 */
using System;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceUpdated
{
    public class AbsenceUpdatedTemplateData : AAbsenceTemplateData
    {
        public Uri AbsenceUrl { get; set; }
        public DomainModel.Users.User AbsentUser { get; set; }
        public DateTime End { get; set; }
        public DomainModel.Users.User OldReplacingUser { get; set; }
        public DomainModel.Users.User OriginUser { get; set; }
        public DomainModel.Users.User ReplacingUser { get; set; }
        public DateTime Start { get; set; }
    }
}
