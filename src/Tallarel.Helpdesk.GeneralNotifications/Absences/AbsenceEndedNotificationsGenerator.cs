/*
 * Turns an absence-ended event into mails and stored notifications for the absent user and the
 * replacement. CreateNotifications puts the absence id, its dates, the absences page URL and both
 * users into one template data object. It then passes that object to the base class twice, once
 * for each recipient, each time with its own template and notification type. The overridden
 * storage step adds an AbsenceEndedNotification to the repository.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Absences;
using Tallarel.Helpdesk.Email.Templates.Absences.AbsenceEnded;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.GeneralNotifications.Absences
{
    /// <summary>
    /// Tells the absent user and the replacement that an absence has ended.
    /// </summary>
    public class AbsenceEndedNotificationsGenerator : ANotificationsGenerator<AbsenceEndedTemplateData>
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUserService _userService;

        /// <summary>
        /// Only the email generator goes to the base class; the user service, repository and URL
        /// generator stay here for building template data and storing notifications.
        /// </summary>
        public AbsenceEndedNotificationsGenerator(IUserService userService, IHDEmailGenerator<AbsenceEndedTemplateData>
            emailGenerator, INotificationRepository notificationRepository, UrlGenerator urlGenerator) : base(emailGenerator)
        {
            _userService = userService;
            _notificationRepository = notificationRepository;
            _urlGenerator = urlGenerator;
        }

        public void CreateNotifications(AbsenceEnded absenceEnded)
        {
            // Both users are looked up with GetWithDeleted rather than Get. GetAbsenceUrl takes no
            // absence argument, so AbsenceId is carried alongside the link in the data.
            var templateData = new AbsenceEndedTemplateData
            {
                AbsenceId = absenceEnded.Absence.AbsenceId,
                AbsenceUrl = _urlGenerator.GetAbsenceUrl(),
                Start = absenceEnded.Absence.StartDate,
                End = absenceEnded.Absence.EndDate,
                AbsentUser = _userService.GetWithDeleted(absenceEnded.Absence.AbsentUserId),
                ReplacingUser = _userService.GetWithDeleted(absenceEnded.Absence.ReplacementUserId)
            };

            // The absent user may be any kind of user, hence ProcessUser; the replacement is
            // handled as an admin or agent with its own notification type.
            ProcessUser<AbsenceEndedAbsentUserTemplate>(templateData.AbsentUser,
                templateData, NotificationType.AbsenceEnded_AbsentUser, true);

            // Runs after the absent user's call and receives the same template data instance.
            // Unlike ProcessUser, it takes no extra flag.
            ProcessAdminOrAgent<AbsenceEndedReplacingUserTemplate>(templateData.ReplacingUser,
                templateData, NotificationType.AbsenceEnded_ReplacingUser);
        }

        protected override void StoreNotification(Tallarel.Helpdesk.DomainModel.Users.User receiver, AbsenceEndedTemplateData templateData, NotificationType notificationType)
        {
            // Both receivers get a notification that refers to the absent user.
            var notification = new AbsenceEndedNotification(receiver, templateData.AbsentUser);
            _notificationRepository.Add(notification);
        }
    }
}
