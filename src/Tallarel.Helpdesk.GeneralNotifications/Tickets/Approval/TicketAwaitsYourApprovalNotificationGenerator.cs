/*
 * Notifies approvers that a ticket awaits their decision, and tells a former approver when their
 * position or decision is withdrawn. CreateFirstNotifications can be reached from a domain event
 * or a ticket id. It checks that the ticket is Pending and InApproval, then messages either every
 * pending approver at once (path type All) or only the first pending approver by Order. Each send
 * is recorded in the approver's MessageHasBeenSent flag, so repeated calls do not repeat messages.
 * CreateWithdrawnNotifications loads the old approver, including deleted users, and picks one of
 * three templates by whether that approver is still on the list and whether they had decided.
 * StoreNotification persists the matching record for the four types.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.Email.Templates.Tickets;
using Tallarel.Helpdesk.Email.Templates.Tickets.Approval;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets.Approval;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets.Approval
{
    /// <summary>
    /// Class that sends out the notification that the ticket awaits your approval.
    /// </summary>
    public class TicketAwaitsYourApprovalNotificationGenerator : ANotificationsGenerator<TicketTemplateData>
    {
        private readonly ITicketEventRepository _ticketEventRipository;
        private readonly ITicketRepository _ticketRipository;
        private readonly INotificationRepository _notificationRepository;
        private readonly ILocalUserRepository _localUserRepository;
        private readonly UrlGenerator _urlGenerator;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicketAwaitsYourApprovalNotificationGenerator"/> class.
        /// </summary>
        /// <param name="emailGenerator">The email generator.</param>
        /// <param name="ticketEventRipository">The ticket event ripository.</param>
        /// <param name="ticketRipository">The ticket ripository.</param>
        /// <param name="notificationRepository">The notification repository.</param>
        /// <param name="localUserRepository">Gives ability to get deleted users.</param>
        /// <param name="urlGenerator">The URL generator.</param>
        public TicketAwaitsYourApprovalNotificationGenerator(
            IHDEmailGenerator<TicketTemplateData> emailGenerator,
            ITicketEventRepository ticketEventRipository,
            ITicketRepository ticketRipository,
            INotificationRepository notificationRepository, 
            ILocalUserRepository localUserRepository, 
            UrlGenerator urlGenerator) : base(emailGenerator)
        {
            _ticketEventRipository = ticketEventRipository;
            _ticketRipository = ticketRipository;
            _notificationRepository = notificationRepository;
            _localUserRepository = localUserRepository;
            _urlGenerator = urlGenerator;
        }
        
        /// <summary>
        /// Creates the first notifications.
        /// </summary>
        /// <param name="domainEvent">The domain event.</param>
        public void CreateFirstNotifications(TicketApprovePathEvent domainEvent)
        {
            // Resolves the event's ticket id and defers to the id overload, which reloads the
            // ticket from the ticket repository.
            var ticketEvent = _ticketEventRipository.Get(domainEvent.TicketEventId);

            CreateFirstNotifications(ticketEvent.Ticket.Id);
        }

        /// <summary>
        /// Creates the first notifications.
        /// </summary>
        /// <param name="ticketId">The ticket identifier.</param>
        public void CreateFirstNotifications(Guid ticketId)
        {
            var ticket = _ticketRipository.Get(ticketId);

            // Only a ticket with a result, an approver list, a Pending overall result and
            // InApproval status gets first notifications; anything else returns silently.
            if (ticket == null
                || ticket.ApprovalDecisionResult == null
                || ticket.Approvers == null)
                return;

            if (ticket.ApprovalDecisionResult != DomainModel.Approvals.ApprovalResultType.Pending)
                return;

            if (ticket.Status != DomainModel.Tickets.TicketStatus.InApproval)
                return;

            var ticketUrl = _urlGenerator.GetTicketUri(ticket);
            var templateData = new TicketTemplateData
            {
                Ticket = ticket,
                TicketUrl = ticketUrl
            };

            // All path: every approver that is still Pending, has a user and has not been messaged
            // yet is notified in one pass.
            if (ticket.ApprovalPathType == DomainModel.Approvals.ApprovalPathTypeEnum.All)
            {
                foreach (var approver in ticket.Approvers)
                {
                    if (!approver.MessageHasBeenSent && approver.User != null && approver.Result == DomainModel.Approvals.ApprovalResultType.Pending)
                    {
                        templateData.Receiver = approver.User;
                        ProcessUser<TicketAwaitsYourApprovalTemplate>(approver.User, templateData, NotificationType.TicketAwaitsYourApproval);
                        // Marks the approver on the loaded ticket so a later call skips them.
                        approver.MessageHasBeenSent = true;
                    }
                }
            }
            else
            {
                // Any other path type is handled sequentially: approvers are sorted by Order, and
                // only the first one with a user and a Pending result is considered.
                var orderedApprovers = ticket.Approvers.OrderBy(o=>o.Order);

                foreach (var approver in orderedApprovers)
                {
                    if (approver.User != null && approver.Result == DomainModel.Approvals.ApprovalResultType.Pending)
                    {
                        // If that approver was already messaged, the call stops, so approvers
                        // further down keep waiting. Example: with orders 1 Accepted, 2 Pending
                        // and unsent, and 3 Pending, only 2 is notified; 3 is reached only after 2
                        // decides.
                        if (approver.MessageHasBeenSent)
                            return;

                        templateData.Receiver = approver.User;
                        ProcessUser<TicketAwaitsYourApprovalTemplate>(approver.User, templateData, NotificationType.TicketAwaitsYourApproval);
                        approver.MessageHasBeenSent = true;
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Creates the withdrawn notifications.
        /// </summary>
        /// <param name="domainEvent">The domain event.</param>
        public void CreateWithdrawnNotifications(TicketApprovePathEvent domainEvent)
        {
            var ticketEvent = _ticketEventRipository.Get(domainEvent.TicketEventId);
            var ticket = ticketEvent.Ticket;

            // Without an old approver id there is nobody to tell.
            if (domainEvent.OldPosition?.ApproverId == null)
                return;

            // Per the constructor's documentation, this lookup also finds deleted users, so a
            // removed account can still be addressed.
            var oldApprover = _localUserRepository.GetWithDeleted(domainEvent.OldPosition.ApproverId.Value);
            
            var ticketUrl = _urlGenerator.GetTicketUri(ticket);
            var templateData = new TicketTemplateData
            {
                Ticket = ticket,
                TicketEvent = ticketEvent,
                TicketUrl = ticketUrl,
                Receiver = oldApprover
            };

            int? originUserId = null;
            if (domainEvent?.Origin?.User != null)
                originUserId = domainEvent.Origin.User.Id;

            // If the old approver is still on the list, only their decision was withdrawn.
            if (ticket.Approvers != null && ticket.Approvers.Any(p=>p.User!=null && p.User.Id == oldApprover.Id))
            {
                // The flag is set even when the origin check suppresses the email. Afterwards,
                // while this approver is Pending, CreateFirstNotifications skips them on an All
                // path and stops at them on a sequential path.
                ticket.Approvers.First(p => p.User != null && p.User.Id == oldApprover.Id).MessageHasBeenSent = true;
                
                if (originUserId == null || originUserId.Value != templateData.Receiver.Id)
                    ProcessUser<YourDecisionWasWithdrawnTemplate>(templateData.Receiver, templateData, NotificationType.YourDecisionWasWithdrawn);
            }
            else
            {
                // The approver was removed from the list: a non-Pending old result means a
                // decision was withdrawn too, so the combined template is used; otherwise only the
                // removal template is used.
                if (domainEvent.OldPosition.Result != DomainModel.Approvals.ApprovalResultType.Pending)
                {
                    if (originUserId == null || originUserId.Value != templateData.Receiver.Id)
                        ProcessUser<YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawnTemplate>(templateData.Receiver, templateData, NotificationType.YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawn);
                }
                else
                {
                    if (originUserId == null || originUserId.Value != templateData.Receiver.Id)
                        ProcessUser<YouWereRemovedFromTheApprovalListTemplate>(templateData.Receiver, templateData, NotificationType.YouWereRemovedFromTheApprovalList);
                }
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
            // Builds the record matching the type from the receiver and the ticket; any type not
            // listed here adds nothing.
            DomainModel.Notifications.Notification notification = null;
            switch (notificationType)
            {
                case NotificationType.TicketAwaitsYourApproval:
                    notification = new TicketAwaitsYourApprovalNotification(receiver, templateData.Ticket);
                    break;

                case NotificationType.YourDecisionWasWithdrawn:
                    notification = new YourDecisionWasWithdrawnNotification(templateData.Receiver, templateData.Ticket);
                    break;

                case NotificationType.YouWereRemovedFromTheApprovalList:
                    notification = new YouWereRemovedFromTheApprovalListNotification(templateData.Receiver, templateData.Ticket);
                    break;

                case NotificationType.YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawn:
                    notification = new YouWereRemovedFromTheApprovalListAndYourDecisionWasWithdrawnNotification(templateData.Receiver, templateData.Ticket);
                    break;
            }

            if (notification != null)
                _notificationRepository.Add(notification);
        }
    }
}
