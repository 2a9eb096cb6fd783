/*
 * Defines two abstract bases for notifications filed under the Absences subject. The first records
 * the absent user. The second also copies the origin user and the absence's start and end out of
 * an AbsenceDetails. The added, updated and removed notifications derive from the detailed base,
 * while the started and ended ones use the plain base.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Absences
{
    public abstract class AbsenceNotification : Notification
    {
        protected AbsenceNotification(NotificationType type, ImportanceType importanceType, User recipient, User absentUser)
            : base(NotificationSubjectType.Absences, type, importanceType, recipient)
        {
            AbsentUser = absentUser;
        }

        protected AbsenceNotification()
        {
        }

        #region Properties

        public virtual User AbsentUser { get; private set; }

        #endregion Properties
    }

    public abstract class AbsenceNotificationWithAbsenceDetails : AbsenceNotification
    {
        /// <summary>
        /// absenceDetails must be non-null because it is read in the base call. Its values are
        /// copied, so later reassigning the details' properties does not change this notification.
        /// </summary>
        protected AbsenceNotificationWithAbsenceDetails(NotificationType type, ImportanceType importanceType, User recipient, AbsenceDetails absenceDetails)
            : base(type, importanceType, recipient, absenceDetails.AbsentUser)
        {
            OriginUser = absenceDetails.OriginUser;
            Start = absenceDetails.Start;
            End = absenceDetails.End;
        }

        protected AbsenceNotificationWithAbsenceDetails()
        {
        }

        #region Properties

        public DateTime End { get; private set; }
        public virtual User OriginUser { get; private set; }
        public DateTime Start { get; private set; }

        #endregion Properties
    }
}
