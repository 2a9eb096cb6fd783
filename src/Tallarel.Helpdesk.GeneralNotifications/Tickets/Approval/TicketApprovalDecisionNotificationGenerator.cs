/*
 * Turns a ticket's final approval decision (accepted, rejected or withdrawn) into notifications
 * for the people around the ticket. CreateNotifications loads the event named by the domain event
 * and picks the notification type from that event's concrete class. It then walks the requester,
 * the assignee, the assignee's replacement when one has access, and the watchers. All of them
 * share one TicketTemplateData whose Receiver is overwritten before each send. RunUser and
 * RunAdminOrAgent map the type to an email template and hand off to the base generator's user or
 * admin/agent processing. StoreNotification, the base class hook, persists a matching notification
 * record for the same three types.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Email.Templates.Tickets.Approval;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.Email.Templates.Tickets;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets.Approval
{
    /// <summary>
    /// Class that sends out ticket approval decission notifications.
    /// </summary>
    public class TicketApprovalDecisionNotificationGenerator : ANotificationsGenerator<TicketTemplateData>
    {
        private readonly ITicketEventRepository _ticketEventRipository;
        private readonly INotificationRepository _notificationRepository;
        /// <summary>
        /// Lists the ticket's watchers; per the constructor's documentation, the result includes
        /// deleted watchers.
        /// </summary>
        private readonly IWatcherService _getWithDeletedWatchersService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly UrlGenerator _urlGenerator;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TicketApprovalDecisionNotificationGenerator"/> class.
        /// </summary>
        /// <param name="emailGenerator">The email generator.</param>
        /// <param name="ticketEventRipository">The ticket event ripository.</param>
        /// <param name="notificationRepository">The notification repository.</param>
        /// <param name="getWithDeletedWatchersService">A service to get watchers with deleted ones.</param>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="urlGenerator">The URL generator.</param>
        public TicketApprovalDecisionNotificationGenerator(
            IHDEmailGenerator<TicketTemplateData> emailGenerator,
            ITicketEventRepository ticketEventRipository,
            INotificationRepository notificationRepository, 
            IWatcherService getWithDeletedWatchersService, 
            IUnitOfWork unitOfWork, 
            UrlGenerator urlGenerator) : base(emailGenerator)
        {
            _ticketEventRipository = ticketEventRipository;
            _notificationRepository = notificationRepository;
            _getWithDeletedWatchersService = getWithDeletedWatchersService;
            _unitOfWork = unitOfWork;
            _urlGenerator = urlGenerator;
        }

        /// <summary>
        /// Used for the requester and watchers: picks the email template matching the type and
        /// routes through the base class's user processing; any other type is silently ignored.
        /// </summary>
        private void RunUser(TicketTemplateData templateData, NotificationType notificationType)
        {
            switch (notificationType)
            {
                case NotificationType.TicketWasAccepted:
                    ProcessUser<TicketWasAcceptedTemplate>(templateData.Receiver, templateData, notificationType);
                    break;
                case NotificationType.TicketWasRejected:
                    ProcessUser<TicketWasRejectedTemplate>(templateData.Receiver, templateData, notificationType);
                    break;
                case NotificationType.TicketApprovalDecisionWasWithdrawn:
                    ProcessUser<TicketApprovalDecisionWasWithdrawnTemplate>(templateData.Receiver, templateData, notificationType);
                    break;
            }
        }

        /// <summary>
        /// Same type-to-template mapping as RunUser, but through the admin/agent processing path;
        /// used for the assignee and the assignee's replacement.
        /// </summary>
        private void RunAdminOrAgent(TicketTemplateData templateData, NotificationType notificationType)
        {
            switch (notificationType)
            {
                case NotificationType.TicketWasAccepted:
                    ProcessAdminOrAgent<TicketWasAcceptedTemplate>(templateData.Receiver, templateData, notificationType);
                    break;
                case NotificationType.TicketWasRejected:
                    ProcessAdminOrAgent<TicketWasRejectedTemplate>(templateData.Receiver, templateData, notificationType);
                    break;
                case NotificationType.TicketApprovalDecisionWasWithdrawn:
                    ProcessAdminOrAgent<TicketApprovalDecisionWasWithdrawnTemplate>(templateData.Receiver, templateData, notificationType);
                    break;
            }
        }


        /// <summary>
        /// Creates the notifications.
        /// </summary>
        /// <param name="domainEvent">The domain event.</param>
        public void CreateNotifications(TicketApprovePathEvent domainEvent)
        {
            // Without a final decision event there is nothing to report, so the call does nothing.
            if (domainEvent.FinalDecisionTicketEventId == null)
                return;

            var finalTicketEvent = _ticketEventRipository.Get(domainEvent.FinalDecisionTicketEventId.Value);

            var ticket = finalTicketEvent.Ticket;
            // Tickets without a decision result or an approver list are skipped; the
            // null-conditional also covers an event that has no ticket.
            if (ticket?.ApprovalDecisionResult == null || ticket.Approvers == null)
                return;

            NotificationType notificationType;
            // The concrete class of the loaded event decides the notification type; any other
            // event class ends the call without sending anything.
            if (finalTicketEvent is Helpdesk.DomainModel.TicketEvents.TicketAcceptedEvent)
                notificationType = NotificationType.TicketWasAccepted;
            else if (finalTicketEvent is Helpdesk.DomainModel.TicketEvents.TicketRejectedEvent)
                notificationType = NotificationType.TicketWasRejected;
            else if (finalTicketEvent is Helpdesk.DomainModel.TicketEvents.TicketDecisionWithdrawnEvent)
                notificationType = NotificationType.TicketApprovalDecisionWasWithdrawn;
            else
                return;

            var ticketUrl = _urlGenerator.GetTicketUri(ticket);
            // This one template object is shared by every receiver below and only Receiver changes
            // between sends, so each Receiver assignment must come before its Run call.
            var templateData = new TicketTemplateData
            {
                Ticket = ticket,
                TicketUrl = ticketUrl
            };

            // Id of the user who caused the event, if any; that user is excluded from every send
            // below. Example: with origin 7, requester 7 and assignee 9, the requester is skipped
            // and the assignee is notified.
            int? originUserId = null;
            if (domainEvent?.Origin?.User != null)
                originUserId = domainEvent.Origin.User.Id;

            templateData.Receiver = ticket.Requester;
            if (originUserId == null || originUserId.Value != templateData.Receiver.Id)
                RunUser(templateData, notificationType);


            if (ticket.Assignee != null)
            {
                templateData.Receiver = ticket.Assignee;
                if (originUserId == null || originUserId.Value != templateData.Receiver.Id)
                    RunAdminOrAgent(templateData, notificationType);

                // Waits synchronously on the access check. When it is true, the assignee's
                // ongoing-absence replacement is also notified as an agent, with the same origin
                // check.
                if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
                {
                    var ticketReplacementUser = ticket.Assignee.OngoingAbsence.ReplacementUser;
                    templateData.Receiver = ticketReplacementUser;
                    if (originUserId == null || originUserId.Value != templateData.Receiver.Id)
                        RunAdminOrAgent(templateData, notificationType);
                }
            }
            
            // Watchers are materialized once, and each gets the user template unless they are the
            // origin user.
            var watchers = _getWithDeletedWatchersService.Get(ticket).ToArray();
            foreach (var watcher in watchers)
            {
                templateData.Receiver = watcher;
                if (originUserId == null || originUserId.Value != templateData.Receiver.Id)
                    RunUser(templateData, notificationType);
            }
        }

        /// <summary>
        /// Stores the notification.
        /// </summary>
        /// <param name="receiver">The receiver.</param>
        /// <param name="templateData">The template data.</param>
        /// <param name="notificationType">Type of the notification.</param>
        protected override void StoreNotification(DomainModel.Users.User receiver, TicketTemplateData templateData, NotificationType notificationType)
        {
            // Builds the record for the type from templateData.Receiver and the ticket; any type
            // outside the three approval-decision types leaves notification null, so nothing is
            // added.
            DomainModel.Notifications.Notification notification = null;
            switch (notificationType)
            {
                case NotificationType.TicketWasAccepted:
                    notification = new DomainModel.Notifications.Tickets.Approval.TicketWasAcceptedNotification(templateData.Receiver, templateData.Ticket);
                    break;

                case NotificationType.TicketWasRejected:
                    notification = new DomainModel.Notifications.Tickets.Approval.TicketWasRejectedNotification(templateData.Receiver, templateData.Ticket);
                    break;

                case NotificationType.TicketApprovalDecisionWasWithdrawn:
                    notification = new DomainModel.Notifications.Tickets.Approval.TicketApprovalDecisionWasWithdrawnNotification(templateData.Receiver, templateData.Ticket);
                    break;
            }
            
            if (notification != null)
                _notificationRepository.Add(notification);
        }
    }
}
