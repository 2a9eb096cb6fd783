/*
 * Payloads for absence notifications. The base carries the required absent user, one subclass adds
 * the absence's required start and end plus an optional origin user, and another adds only the
 * end.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Notifications.Absences
{
    public class AbsenceNotification : Notification
    {
        [Required]
        public HelpDesk.Domain.Model.Users.Rest.User AbsentUser { get; set; }
    }

    public class AbsenceNotificationWithAbsenceDetails : AbsenceNotification
    {
        [Required]
        public DateTime End { get; set; }

        /// <summary>
        /// Not marked [Required], so it may be null when no origin user is set.
        /// </summary>
        public HelpDesk.Domain.Model.Users.Rest.User OriginUser { get; set; }

        [Required]
        public DateTime Start { get; set; }
    }

    public class AbsenceStartedNotification : AbsenceNotification
    {
        [Required]
        public DateTime End { get; set; }
    }
}
