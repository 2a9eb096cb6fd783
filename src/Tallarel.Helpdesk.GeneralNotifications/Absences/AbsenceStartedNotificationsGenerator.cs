/*
 * Turns an absence-started event into mails and stored notifications for the absent user and the
 * replacement. CreateNotifications puts the absence id, start and end dates, the absences page URL
 * and both users into one template data object. It hands that object to the base class first for
 * the absent user through ProcessUser, then for the replacement through ProcessAdminOrAgent. The
 * overridden storage step adds an AbsenceStartedNotification with the receiver, the absent user
 * and the end date to the repository.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Absences;
using Tallarel.Helpdesk.Email.Templates.Absences.AbsenceStarted;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.GeneralNotifications.Absences
{
    /// <summary>
    /// Tells the absent user and the replacement that an absence has started.
    /// </summary>
    public class AbsenceStartedNotificationsGenerator : ANotificationsGenerator<AbsenceStartedTemplateData>
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUserService _userService;

        /// <summary>
        /// The email generator is passed to the base class; the other three services stay here for
        /// building template data and storing notifications.
        /// </summary>
        public AbsenceStartedNotificationsGenerator(IUserService userService, IHDEmailGenerator<AbsenceStartedTemplateData>
            emailGenerator, INotificationRepository notificationRepository, UrlGenerator urlGenerator) : base(emailGenerator)
        {
            _userService = userService;
            _notificationRepository = notificationRepository;
            _urlGenerator = urlGenerator;
        }

        public void CreateNotifications(AbsenceStarted absenceStarted)
        {
            // Users are resolved with GetWithDeleted, not Get. GetAbsenceUrl takes no argument, so
            // the link points to the absences page in general and AbsenceId identifies the
            // absence.
            var templateData = new AbsenceStartedTemplateData
            {
                AbsenceId = absenceStarted.Absence.AbsenceId,
                AbsenceUrl = _urlGenerator.GetAbsenceUrl(),
                Start = absenceStarted.Absence.StartDate,
                End = absenceStarted.Absence.EndDate,
                AbsentUser = _userService.GetWithDeleted(absenceStarted.Absence.AbsentUserId),
                ReplacingUser = _userService.GetWithDeleted(absenceStarted.Absence.ReplacementUserId)
            };

            // The absent user goes through ProcessUser and the replacement through
            // ProcessAdminOrAgent, each with its own notification type.
            ProcessUser<AbsenceStartedAbsentUserTemplate>(templateData.AbsentUser,
                templateData, NotificationType.AbsenceStarted_AbsentUser, true);

            // The replacement gets the same template data object the absent user's call used, so
            // both mails draw on identical values.
            ProcessAdminOrAgent<AbsenceStartedReplacingUserTemplate>(templateData.ReplacingUser,
                templateData, NotificationType.AbsenceStarted_ReplacingUser);
        }

        protected override void StoreNotification(Tallarel.Helpdesk.DomainModel.Users.User receiver, AbsenceStartedTemplateData templateData, NotificationType notificationType)
        {
            // Unlike the ended notification, this one also stores the absence end date so
            // receivers know when it finishes.
            var notification = new AbsenceStartedNotification(receiver, templateData.AbsentUser, templateData.End);
            _notificationRepository.Add(notification);
        }
    }
}
