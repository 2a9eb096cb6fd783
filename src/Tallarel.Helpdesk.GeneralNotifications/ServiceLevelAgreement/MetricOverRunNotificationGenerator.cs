/*
 * Sends the notifications for a service-level metric that has been overrun on a ticket.
 * CreateNotification builds one template data object and picks the first-response or the general
 * overrun template from the metric's TimeResolveType. That template goes to the ticket's assignee,
 * and to the assignee's absence replacement when that user can access the ticket. It also goes to
 * the metric's subscriber email when one is set. Assignee and replacement emails go through the
 * base class's ProcessAdminOrAgent, whose storage step is StoreNotification. The subscriber email
 * bypasses it through the email generator kept in this class.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.AttributeManagement.Entities.Definitions;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Email.Templates.ServiceLevelAgreement;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;

namespace Tallarel.Helpdesk.GeneralNotifications.ServiceLevelAgreement
{
    public class MetricOverRunNotificationGenerator : ANotificationsGenerator<MetricOverRunTemplateData>, IMetricOverRunNotificationGenerator
    {
        /// <summary>
        /// Same generator that is passed to the base constructor, kept here so the subscriber email
        /// can be sent without a user receiver.
        /// </summary>
        private readonly IHDEmailGenerator<MetricOverRunTemplateData> _emailGenerator;
        private readonly INotificationRepository _notificationRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUnitOfWork _unitOfWork;

        public MetricOverRunNotificationGenerator(INotificationRepository notificationRepository, IHDEmailGenerator<MetricOverRunTemplateData> emailGenerator, UrlGenerator urlGenerator, IUnitOfWork unitOfWork) : base(emailGenerator)
        {
            _notificationRepository = notificationRepository;
            _emailGenerator = emailGenerator;
            _urlGenerator = urlGenerator;
            _unitOfWork = unitOfWork;
        }

        public void CreateNotification(Metric metric, Ticket ticket)
        {
            var metricOverRunTemplateData = new MetricOverRunTemplateData
            {
                Metric = metric,
                Ticket = ticket,
                TicketUrl = _urlGenerator.GetTicketUri(ticket),
                Subscriber = metric.SubscriberEmail
            };

            // Only FirstRespond and SummaryOpenTime are handled; for any other value nothing is
            // sent. Example: a FirstRespond metric with an empty SubscriberEmail sends
            // TimeoutExecutedMetricFirstResponseAssignee to the assignee, and to the replacement
            // if allowed, but no subscriber email.
            switch (metric.TimeResolveType)
            {
                case (Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar.TimeResolveType.FirstRespond):
                    ProcessAdminOrAgent<TimeoutExecutedMetricFirstResponseAssignee>(ticket.Assignee, metricOverRunTemplateData, NotificationType.MetricOverRun);
                    // The access check is asynchronous and is waited on with .Result. Only then is
                    // the replacement, taken from the assignee's ongoing absence, notified with
                    // the same template data.
                    if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
                        ProcessAdminOrAgent<TimeoutExecutedMetricFirstResponseAssignee>(ticket.Assignee.OngoingAbsence.ReplacementUser, metricOverRunTemplateData, NotificationType.MetricOverRun);

                    if (string.IsNullOrEmpty(metricOverRunTemplateData.Subscriber) == false)
                    {
                        // Clears Receiver on the shared data object, which was already used for
                        // the assignee calls above, so the subscriber email carries no user
                        // receiver.
                        metricOverRunTemplateData.Receiver = null;
                        _emailGenerator.Process<TimeoutExecutedMetricFirstResponseOriginTemplate>(metricOverRunTemplateData, NotificationType.MetricOverRun);
                    }

                    break;
                // Same three steps as the first-response case, using the general overrun
                // templates.
                case (Tallarel.Helpdesk.DomainModel.ServiceAgreementCalendar.TimeResolveType.SummaryOpenTime):
                {
                    ProcessAdminOrAgent<TimeoutExecutedMetricAssigneeTemplate>(ticket.Assignee, metricOverRunTemplateData, NotificationType.MetricOverRun);
                    if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
                        ProcessAdminOrAgent<TimeoutExecutedMetricAssigneeTemplate>(ticket.Assignee.OngoingAbsence.ReplacementUser, metricOverRunTemplateData, NotificationType.MetricOverRun);

                    if (string.IsNullOrEmpty(metricOverRunTemplateData.Subscriber) == false)
                    {
                        metricOverRunTemplateData.Receiver = null;
                        _emailGenerator.Process<TimeoutExecutedMetricOriginTemplate>(metricOverRunTemplateData, NotificationType.MetricOverRun);

                    }
                    break;
                }
            }
        }

        protected override void StoreNotification(Tallarel.Helpdesk.DomainModel.Users.User receiver, MetricOverRunTemplateData templateData,
            NotificationType notificationType)
        {
            // Each stored notification ties the metric and ticket to the user who received the
            // email.
            var notification = new Tallarel.Helpdesk.DomainModel.Notifications.ServiceLevelAgreements.MetricOverRunNotification(templateData.Metric,
                templateData.Ticket, receiver);

            _notificationRepository.Add(notification);
        }
    }
}
