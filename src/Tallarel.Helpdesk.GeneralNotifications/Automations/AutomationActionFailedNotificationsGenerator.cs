/*
 * Turns a failed automation action event into a notification for the super admin.
 * CreateNotifications loads the failed action run by its id. It then builds template data holding
 * the super admin, the name taken from the automation's Subject, and a link to the activity log.
 * That data goes to the base class's ProcessAdminOrAgent with the root-admin notification type.
 * The loaded run is kept in an instance field that StoreNotification later reads to build the
 * stored notification, so the two methods share state and CreateNotifications has to run first.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Generators;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.Automations.DomainEvents;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Notifications.Automations;
using Tallarel.Helpdesk.Email.Templates.Absences.AbsenceEnded;
using Tallarel.Helpdesk.Email.Templates.Automations;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TyeValue;
using Tallarel.HelpDesk.Domain.Query.TyeValue.Utils;
using Tallarel.nVision.Web.DomainCore.CoreModels;

namespace Tallarel.Helpdesk.GeneralNotifications.Automations
{
    public class AutomationActionFailedNotificationsGenerator : ANotificationsGenerator<AutomationActionFailedTemplateData>
    {
        private readonly IAutomationActionRunRepository _automationActionRunRepository;
        private readonly INotificationRepository _notificationRepository;
        private readonly IUserService _userService;
        /// <summary>
        /// Not readonly: assigned on each CreateNotifications call and read by StoreNotification;
        /// before the first call it is null.
        /// </summary>
        private AutomationActionRun _automationActionRun;
        private readonly UrlGenerator _urlGenerator;

        public AutomationActionFailedNotificationsGenerator(
            IUserService userService,
            IHDEmailGenerator<AutomationActionFailedTemplateData> emailGenerator,
            INotificationRepository notificationRepository, IAutomationActionRunRepository automationActionRunRepository, UrlGenerator urlGenerator) : base(emailGenerator)
        {
            _userService = userService;
            _notificationRepository = notificationRepository;
            _automationActionRunRepository = automationActionRunRepository;
            _urlGenerator = urlGenerator;
        }

        public void CreateNotifications(AutomationActionFailed automationActionFailed)
        {
            _automationActionRun = _automationActionRunRepository.Get(automationActionFailed.AutomationActionRunId);

            // Activity log query that keeps only AutomationActionFailed events, newest first by
            // creationDate. It is appended after "?q=" as it stands, so the link reads like
            // <activity log url>?q={"filter":...}.
            var query = "{\"filter\":{\"ofType\":[\"AutomationActionFailed\"]},\"order\":{\"creationDate\":\"desc\"}}";
            var templateData = new AutomationActionFailedTemplateData
            {
                SuperAdmin = _userService.Get(_userService.GetSuperAdminId()),
                AutomationName = _automationActionRun.AutomationRun.Automation.Subject,
                TicketEventsFilteredUrl = string.Format("{0}?q={1}", _urlGenerator.GetActivityLogUrl(), query)
            };

            ProcessAdminOrAgent<AutomationActionFailedRootAdminTemplate>(templateData.SuperAdmin,
                templateData, Helpdesk.DomainModel.Notifications.NotificationType.AutomationActionFailed_RootAdmin);
        }

        protected override void StoreNotification(Helpdesk.DomainModel.Users.User receiver,
            AutomationActionFailedTemplateData templateData,
            Helpdesk.DomainModel.Notifications.NotificationType notificationType)
        {
            // Ties the stored notification to the action run loaded in CreateNotifications rather
            // than to anything carried in the template data.
            var notification = new AutomationActionFailedNotification(receiver, _automationActionRun);
            _notificationRepository.Add(notification);
        }
    }
}
