/*
 * Absence notification built from AbsenceDetails, with Information importance fixed and the
 * notification type chosen by the caller.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Absences
{
    public class AbsenceUpdatedNotification : AbsenceNotificationWithAbsenceDetails
    {
        public AbsenceUpdatedNotification(NotificationType type, User recipient, AbsenceDetails absenceDetails)
            : base(type, ImportanceType.Information, recipient, absenceDetails)
        {
        }

        protected AbsenceUpdatedNotification()
        {
        }
    }
}
