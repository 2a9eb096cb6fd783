/*
 * Turns an AbsenceAdded event into notices for the absent user and the replacing user, but only
 * when a user caused the event. CreateNotifications checks the origin and then gathers the absence
 * id, dates, the absence URL and the three users into one AbsenceAddedTemplateData. It passes that
 * shared object to the base class's ProcessAdminOrAgent once per recipient, each time with its own
 * template type and NotificationType. The StoreNotification override copies part of the same data
 * into an AbsenceAddedNotification and adds it to the repository. ExcludeUserFromNotifications is
 * called with the origin user before either recipient is processed.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.AbsencePlanner.DomainEvents;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Absences;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Absences;
using Tallarel.Helpdesk.Email.Templates.Absences.AbsenceAdded;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.Exceptions;
using System;

namespace Tallarel.Helpdesk.GeneralNotifications.Absences
{
    public class AbsenceAddedNotificationsGenerator : ANotificationsGenerator<AbsenceAddedTemplateData>
    {
        /// <summary>
        /// Read only in StoreNotification, while the user service and URL generator are used only
        /// while the template data is built.
        /// </summary>
        private readonly INotificationRepository _notificationRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUserService _userService;

        public AbsenceAddedNotificationsGenerator(IUserService userService, IHDEmailGenerator<AbsenceAddedTemplateData> emailGenerator, INotificationRepository notificationRepository,
            UrlGenerator urlGenerator)
            : base(emailGenerator)
        {
            _userService = userService;
            _notificationRepository = notificationRepository;
            _urlGenerator = urlGenerator;
        }

        public void CreateNotifications(AbsenceAdded absenceAdded)
        {
            // Absences created by anything other than a user are not announced; a null origin
            // counts as that.
            if (absenceAdded.Origin == null || absenceAdded.Origin.Type != OriginType.User)
                return;

            // A user origin must name a user; an empty id throws rather than sending unattributed
            // notices.
            Require.NotEmpty(absenceAdded.Origin.User.Id, () => new ArgumentNullException<User>("Invalid Origin - no user", ExceptionType.Undefined));

            // One object serves both recipients: users are resolved through GetWithDeleted from
            // the ids on the event and its origin, and AbsenceUrl comes from a call that takes no
            // absence id.
            var templateData = new AbsenceAddedTemplateData
            {
                AbsenceId = absenceAdded.Absence.AbsenceId,
                AbsenceUrl = _urlGenerator.GetAbsenceUrl(),
                Start = absenceAdded.Absence.StartDate,
                End = absenceAdded.Absence.EndDate,
                AbsentUser = _userService.GetWithDeleted(absenceAdded.Absence.AbsentUserId),
                ReplacingUser = _userService.GetWithDeleted(absenceAdded.Absence.ReplacementUserId),
                OriginUser = _userService.GetWithDeleted(absenceAdded.Origin.User.Id)
            };

            ExcludeUserFromNotifications(templateData.OriginUser);
            // The two calls differ only in template type and NotificationType, so if the absent
            // and replacing user are the same person, that user is passed in both calls with the
            // same data.
            ProcessAdminOrAgent<AbsenceAddedAbsentUserTemplate>(templateData.AbsentUser, templateData, NotificationType.AbsenceAdded_AbsentUser);
            ProcessAdminOrAgent<AbsenceAddedReplacingUserTemplate>(templateData.ReplacingUser, templateData, NotificationType.AbsenceAdded_ReplacingUser);
        }

        /// <summary>
        /// Builds the in-app record from the template data, so it holds the same dates and users as
        /// the e-mail.
        /// </summary>
        protected override void StoreNotification(User receiver, AbsenceAddedTemplateData templateData, NotificationType notificationType)
        {
            // Only the absent user, origin user and dates are kept, so the replacing user, absence
            // id and URL in the template data never reach the stored record.
            var absence = new AbsenceDetails
            {
                AbsentUser = templateData.AbsentUser,
                OriginUser = templateData.OriginUser,
                Start = templateData.Start,
                End = templateData.End
            };

            var notification = new AbsenceAddedNotification(notificationType, receiver, absence);
            _notificationRepository.Add(notification);
        }
    }
}
