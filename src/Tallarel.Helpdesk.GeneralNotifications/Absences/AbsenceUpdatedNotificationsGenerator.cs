/*
 * Turns an AbsenceUpdated event raised by a user into notices for the absent user, the current
 * replacing user and, when the replacement changed, the previous replacing user.
 * CreateNotifications takes ids and dates from NewAbsence and compares replacement ids between
 * NewAbsence and OldAbsence. It fills one AbsenceUpdatedTemplateData that all three
 * ProcessAdminOrAgent calls share. The StoreNotification override turns that data into an
 * AbsenceUpdatedNotification and adds it to the repository.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Absences;
using Tallarel.Helpdesk.Email.Templates.Absences.AbsenceUpdated;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.Exceptions;
using System;

namespace Tallarel.Helpdesk.GeneralNotifications.Absences
{
    public class AbsenceUpdatedNotificationsGenerator : ANotificationsGenerator<AbsenceUpdatedTemplateData>
    {
        /// <summary>
        /// Used only by StoreNotification.
        /// </summary>
        private readonly INotificationRepository _notificationRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUserService _userService;

        public AbsenceUpdatedNotificationsGenerator(IUserService userService, IHDEmailGenerator<AbsenceUpdatedTemplateData> emailGenerator, INotificationRepository notificationRepository,
            UrlGenerator urlGenerator)
            : base(emailGenerator)
        {
            _userService = userService;
            _notificationRepository = notificationRepository;
            _urlGenerator = urlGenerator;
        }

        public void CreateNotifications(AbsenceUpdated absenceUpdated)
        {
            // Only edits made by a user are announced; a null origin or any other origin type ends
            // the call quietly with nothing sent.
            if (absenceUpdated.Origin == null || absenceUpdated.Origin.Type != OriginType.User)
                return;

            // A user origin must carry a user id, otherwise this throws instead of sending notices
            // nobody can attribute.
            Require.NotEmpty(absenceUpdated.Origin.User.Id, () => new ArgumentNullException<User>("Invalid Origin - no user", ExceptionType.Undefined));

            // OldAbsence is read only for its replacement id. With old replacement A and new
            // replacement B, OldReplacingUser is A's user; if both are A, it is null and no lookup
            // is made. Dates, the id and the absent user all come from NewAbsence.
            var templateData = new AbsenceUpdatedTemplateData
            {
                AbsenceId = absenceUpdated.NewAbsence.AbsenceId,
                AbsenceUrl = _urlGenerator.GetAbsenceUrl(),
                Start = absenceUpdated.NewAbsence.StartDate,
                End = absenceUpdated.NewAbsence.EndDate,
                AbsentUser = _userService.GetWithDeleted(absenceUpdated.NewAbsence.AbsentUserId),
                ReplacingUser = _userService.GetWithDeleted(absenceUpdated.NewAbsence.ReplacementUserId),
                OldReplacingUser = absenceUpdated.NewAbsence.ReplacementUserId != absenceUpdated.OldAbsence.ReplacementUserId
                    ? _userService.GetWithDeleted(absenceUpdated.OldAbsence.ReplacementUserId)
                    : null,
                OriginUser = _userService.GetWithDeleted(absenceUpdated.Origin.User.Id)
            };

            ExcludeUserFromNotifications(templateData.OriginUser);
            ProcessAdminOrAgent<AbsenceUpdatedAbsentUserTemplate>(templateData.AbsentUser, templateData, NotificationType.AbsenceUpdated_AbsentUser);
            // When the replacement is unchanged, only the current replacing user gets a
            // replacement notice here, and the third call below receives null.
            ProcessAdminOrAgent<AbsenceUpdatedReplacingUserTemplate>(templateData.ReplacingUser, templateData, NotificationType.AbsenceUpdated_ReplacingUser);
            // OldReplacingUser may be null here.
            ProcessAdminOrAgent<AbsenceUpdatedOldReplacingUserTemplate>(templateData.OldReplacingUser, templateData, NotificationType.AbsenceUpdated_OldReplacingUser);
        }

        protected override void StoreNotification(User receiver, AbsenceUpdatedTemplateData templateData, NotificationType notificationType)
        {
            // The stored record holds the new dates and the absent and origin users only, since
            // neither replacing user is kept. A record for the old replacing user therefore
            // differs from the others only in receiver and NotificationType.
            var absence = new AbsenceDetails
            {
                AbsentUser = templateData.AbsentUser,
                OriginUser = templateData.OriginUser,
                Start = templateData.Start,
                End = templateData.End
            };

            var notification = new AbsenceUpdatedNotification(notificationType, receiver, absence);
            _notificationRepository.Add(notification);
        }
    }
}
