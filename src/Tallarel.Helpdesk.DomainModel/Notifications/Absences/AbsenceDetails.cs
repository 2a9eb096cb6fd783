/*
 * Value-type record of two users plus a start and end time; each copy keeps its own fields.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Absences
{
    public struct AbsenceDetails
    {
        public User AbsentUser;
        public DateTime End;
        public User OriginUser;
        public DateTime Start;
    }
}
