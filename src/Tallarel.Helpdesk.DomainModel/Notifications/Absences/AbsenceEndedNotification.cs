/*
 * Absence notification with both its type, AbsenceEnded_ReplacingUser, and its Information
 * importance fixed; it records only the absent user.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Absences
{
    public class AbsenceEndedNotification : AbsenceNotification
    {
        public AbsenceEndedNotification(User recipient, User absentUser)
            : base(NotificationType.AbsenceEnded_ReplacingUser, ImportanceType.Information, recipient, absentUser)
        {
        }

        protected AbsenceEndedNotification()
        {
        }
    }
}
