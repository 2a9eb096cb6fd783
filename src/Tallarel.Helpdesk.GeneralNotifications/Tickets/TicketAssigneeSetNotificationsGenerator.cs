/*
 * Turns a user-made ticket assignee change into notifications for the new assignee, for a
 * replacement user covering that assignee's absence, and for admin or agent watchers.
 * CreateNotifications loads the ticket, builds one shared template data object, and hands it to
 * the base-class helpers once per recipient. Because the same object is reused, its Watcher
 * property is overwritten before each watcher-template call, so the order of steps matters.
 * StoreNotification overrides the base hook that turns a receiver and that shared data into a
 * stored notification.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Attributes.DI;
using Tallarel.Core.Domain.DomainEvents;
using Tallarel.HelpDesk.Domain.Extensions.Utils;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeSet;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
    [DIComponent]
    public class TicketAssigneeSetNotificationsGenerator :
        ANotificationsGenerator<TicketAssigneeSetTemplateData>
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserService _userService;
        private readonly IWatcherService _watcherService;


        /// <summary>
        /// The email generator goes to the base class; the other services are kept for building
        /// template data and persisting notifications.
        /// </summary>
        public TicketAssigneeSetNotificationsGenerator(ITicketRepository ticketRepository,
            ITicketEventRepository ticketEventRepository,
            IUserService userService,
            IWatcherService watcherService,
            IHDEmailGenerator<TicketAssigneeSetTemplateData> emailGenerator,
            INotificationRepository notificationRepository,
            UrlGenerator urlGenerator,
            IUnitOfWork unitOfWork)
            : base(emailGenerator)
        {
            _ticketRepository = ticketRepository;
            _ticketEventRepository = ticketEventRepository;
            _userService = userService;
            _watcherService = watcherService;
            _notificationRepository = notificationRepository;
            _urlGenerator = urlGenerator;
            _unitOfWork = unitOfWork;
        }

        public void CreateNotifications(TicketAssigneeSet ticketAssigneeSet)
        {
            // Only events started by a user produce notifications, which also makes it valid to
            // read Origin.User below.
            if (ticketAssigneeSet.Origin.Type != OriginType.User)
                return;

            // If the ticket no longer exists, nothing is sent or stored.
            if (!_ticketRepository.TryGet(ticketAssigneeSet.TicketId, out var ticket))
                return;

            var uri = _urlGenerator.GetTicketUri(ticket);

            // Users are searched in the list that includes deleted ones, so a deleted assignee or
            // originator still resolves; Single throws if the id is absent or matches more than
            // one user. The cast throws if the stored event is of another type.
            var templateData = new TicketAssigneeSetTemplateData()
            {
                Ticket = ticket,
                TicketUrl = uri,
                NewAssignee = _userService.GetUsersWithDeleted()
                    .Single(u => u.Id == ticketAssigneeSet.NewAssigneeId),
                OriginUser = _userService.GetUsersWithDeleted()
                    .Single(u => u.Id == ticketAssigneeSet.Origin.User.Id),
                TicketAssigneeChangedEvent = (TicketAssigneeChangedEvent)_ticketEventRepository
                    .Get(ticketAssigneeSet.TicketAssigneeChangedEventId)
            };

            // Runs before any recipient is processed, so the exclusion is in place for every call
            // below.
            ExcludeUserFromNotifications(templateData.OriginUser);
            ProcessAdminOrAgent<TicketAssigneeSetNewAssigneeTemplate>(
                templateData.NewAssignee,
                templateData,
                NotificationType.TicketAssigneeSet_NewAssignee);

            // Blocks synchronously on the access check; the replacement is notified only if they
            // can reach this ticket.
            if (_unitOfWork.HasReplacementUserAccessTo(templateData.NewAssignee, ticket).Result)
            {
                // Set as Watcher so the watcher template renders the replacement user as its
                // recipient.
                var templatedata = templateData.NewAssignee.OngoingAbsence.ReplacementUser;
                templateData.Watcher = templatedata;
                ProcessAdminOrAgent<TicketAssigneeSetWatcherTemplate>(
                    templatedata,
                    templateData,
                    NotificationType.TicketAssigneeSet_Watcher);
            }

            // Keeps only admin and agent watchers, and materialises the list before the loop.
            var wathcers = _watcherService
                .Get(ticket)
                .Where(u => u.UserRoleHd == UserRoleHd.Admin ||
                            u.UserRoleHd == UserRoleHd.Agent)
                .ToArray();

            foreach (var watcher in wathcers)
            {
                // Overwritten each pass; after the loop the shared data still holds the last
                // watcher.
                templateData.Watcher = watcher;
                ProcessUser<TicketAssigneeSetWatcherTemplate>(
                    watcher,
                    templateData,
                    NotificationType.TicketAssigneeSet_Watcher,
                    false);
            }
        }


        protected override void StoreNotification(User receiver, TicketAssigneeSetTemplateData templateData,
            NotificationType notificationType)
        {
            // The Watcher value is not stored, so watcher notifications differ only by receiver
            // and type.
            var notification = new TicketAssigneeSetNotification(
                notificationType,
                receiver,
                templateData.Ticket,
                templateData.OriginUser,
                templateData.NewAssignee);
            _notificationRepository.Add(notification);
        }
    }
}
