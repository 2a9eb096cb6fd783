/*
 * Absence notification built from AbsenceDetails. Unlike the added and updated variants, the
 * caller chooses both the type and the importance.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Absences
{
    public class AbsenceRemovedNotification : AbsenceNotificationWithAbsenceDetails
    {
        public AbsenceRemovedNotification(NotificationType type, ImportanceType importanceType, User recipient, AbsenceDetails absenceDetails)
            : base(type, importanceType, recipient, absenceDetails)
        {
        }

        protected AbsenceRemovedNotification()
        {
        }
    }
}
