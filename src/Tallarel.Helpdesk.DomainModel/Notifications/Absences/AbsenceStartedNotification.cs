/*
 * Absence notification with a fixed type, AbsenceStarted_ReplacingUser, and AttentionRequired
 * importance. It keeps the absence's end date alongside the absent user.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.Notifications.Absences
{
    public class AbsenceStartedNotification : AbsenceNotification
    {
        public AbsenceStartedNotification(User recipient, User absentUser, DateTime end)
            : base(NotificationType.AbsenceStarted_ReplacingUser, ImportanceType.AttentionRequired, recipient, absentUser)
        {
            End = end;
        }

        protected AbsenceStartedNotification()
        {
        }

        #region Properties

        public DateTime End { get; private set; }

        #endregion Properties
    }
}
