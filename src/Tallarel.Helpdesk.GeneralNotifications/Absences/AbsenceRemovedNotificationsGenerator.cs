/*
 * Turns an AbsenceRemoved event raised by a user into notices for the absent user and the
 * replacing user. CreateNotifications gathers the removed absence's id and dates, the absence URL,
 * and the absent, replacing and origin users into a single AbsenceRemovedTemplateData. Both
 * ProcessAdminOrAgent calls share that data, each with its own template type and NotificationType.
 * The StoreNotification override builds an AbsenceRemovedNotification from the data, picks an
 * importance from the NotificationType, and adds it to the repository.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Absences;
using Tallarel.Helpdesk.Email.Templates.Absences.AbsenceRemoved;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.Exceptions;
using System;

namespace Tallarel.Helpdesk.GeneralNotifications.Absences
{
    public class AbsenceRemovedNotificationsGenerator : ANotificationsGenerator<AbsenceRemovedTemplateData>
    {
        /// <summary>
        /// Written to only in StoreNotification.
        /// </summary>
        private readonly INotificationRepository _notificationRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUserService _userService;

        public AbsenceRemovedNotificationsGenerator(IUserService userService, IHDEmailGenerator<AbsenceRemovedTemplateData> emailGenerator,
            INotificationRepository notificationRepository, UrlGenerator urlGenerator)
        : base(emailGenerator)
        {
            _userService = userService;
            _notificationRepository = notificationRepository;
            _urlGenerator = urlGenerator;
        }

        /// <summary>
        /// The origin checks run before any user lookup or URL call, so an ignored event causes no
        /// user-service or repository work at all.
        /// </summary>
        public void CreateNotifications(AbsenceRemoved absenceRemoved)
        {
            // Non-user and null origins end the call quietly, which means the type check below can
            // never fail.
            if (absenceRemoved.Origin == null || absenceRemoved.Origin.Type != OriginType.User)
                return;

            Require.IsTrue(absenceRemoved.Origin.Type == OriginType.User, () => new ArgumentException<Origin>(string.Format("Invalid OriginType: {0}", absenceRemoved.Origin.Type), ExceptionType.Undefined));
            // A user origin without a user id throws rather than producing notices with no author.
            Require.NotEmpty(absenceRemoved.Origin.User.Id, () => new ArgumentNullException<User>("Invalid Origin - no user", ExceptionType.Undefined));

            // Dates and ids come from the event's Absence, and each user is resolved via
            // GetWithDeleted from those ids and the origin's user id.
            var templateData = new AbsenceRemovedTemplateData
            {
                AbsenceId = absenceRemoved.Absence.AbsenceId,
                AbsenceUrl = _urlGenerator.GetAbsenceUrl(),
                Start = absenceRemoved.Absence.StartDate,
                End = absenceRemoved.Absence.EndDate,
                AbsentUser = _userService.GetWithDeleted(absenceRemoved.Absence.AbsentUserId),
                ReplacingUser = _userService.GetWithDeleted(absenceRemoved.Absence.ReplacementUserId),
                OriginUser = _userService.GetWithDeleted(absenceRemoved.Origin.User.Id)
            };

            // Runs before both sends so the person who removed the absence is never notified of
            // their own action.
            ExcludeUserFromNotifications(templateData.OriginUser);
            // The absent user's notice carries AbsenceRemoved_AbsentUser, which StoreNotification
            // maps to the higher importance.
            ProcessAdminOrAgent<AbsenceRemovedAbsentUserTemplate>(templateData.AbsentUser, templateData, NotificationType.AbsenceRemoved_AbsentUser);
            ProcessAdminOrAgent<AbsenceRemovedReplacingUserTemplate>(templateData.ReplacingUser, templateData, NotificationType.AbsenceRemoved_ReplacingUser);
        }

        /// <summary>
        /// Importance is the one difference from the added and updated cases.
        /// </summary>
        protected override void StoreNotification(User receiver, AbsenceRemovedTemplateData templateData, NotificationType notificationType)
        {
            // Only the absent user, origin user and dates go into the stored details, so the
            // replacing user and URL remain in the e-mail data alone.
            var absence = new AbsenceDetails
            {
                AbsentUser = templateData.AbsentUser,
                OriginUser = templateData.OriginUser,
                Start = templateData.Start,
                End = templateData.End
            };

            // Example: a call with AbsenceRemoved_AbsentUser gets AttentionRequired, while
            // AbsenceRemoved_ReplacingUser, or any other type, gets Information.
            var importance = notificationType == NotificationType.AbsenceRemoved_AbsentUser
                    ? ImportanceType.AttentionRequired
                    : ImportanceType.Information;

            var notification = new AbsenceRemovedNotification(notificationType, importance, receiver, absence);
            _notificationRepository.Add(notification);
        }
    }
}
