/*
 * Input for absence-removed emails: link, start, end, and absent, replacing and origin users,
 * beside the inherited absence id used for threading.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Email.Templates.Absences.AbsenceRemoved
{
    public class AbsenceRemovedTemplateData : AAbsenceTemplateData
    {
        public Uri AbsenceUrl { get; set; }
        public User AbsentUser { get; set; }
        public DateTime End { get; set; }
        public User OriginUser { get; set; }
        public User ReplacingUser { get; set; }
        public DateTime Start { get; set; }
    }
}
