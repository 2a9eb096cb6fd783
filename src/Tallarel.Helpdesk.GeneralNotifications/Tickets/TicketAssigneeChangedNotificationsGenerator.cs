/*
 * Turns a ticket handler-change event into stored notices and e-mails. It loads the ticket and
 * fills one shared template data object with the ticket link, both handlers (looked up among users
 * including deleted ones) and the stored change event. Each recipient is then handed to the
 * base-class helpers with a template type and a notification type. A merge origin reaches the new
 * handler, that handler's replacement when HasReplacementUserAccessTo holds, and admin or agent
 * watchers. A user origin also reaches the old handler and their replacement. The
 * StoreNotification override turns each recipient into a TicketAssigneeChangedNotification added
 * to the notification repository.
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
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
    /// <summary>
    /// Builds the stored notices and e-mails for a handler change coming from a merge or from a
    /// user. Any other origin type falls through both branches and produces nothing.
    /// </summary>
    [DIComponent]
    public class TicketAssigneeChangedNotificationsGenerator :
        ANotificationsGenerator<TicketAssigneeChangedTemplateData>
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards. The unit of work is used solely as
        /// the target of HasReplacementUserAccessTo.
        /// </summary>
        private readonly INotificationRepository _notificationRepository;
        private readonly ITicketEventRepository _ticketEventRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly IUserService _userService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IWatcherService _watcherService;

        /// <summary>
        /// The e-mail generator goes only to the base class. The other dependencies are kept in
        /// fields for CreateNotifications and StoreNotification.
        /// </summary>
        public TicketAssigneeChangedNotificationsGenerator(ITicketRepository ticketRepository,
            ITicketEventRepository ticketEventRepository,
            IUserService userService,
            IWatcherService watcherService,
            IHDEmailGenerator<TicketAssigneeChangedTemplateData> emailGenerator,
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

        public void CreateNotifications(TicketAssigneeChanged ticketAssigneeChanged)
        {
            // Merge branch. It uses the ByMerging templates and passes false to ProcessUser for
            // every recipient, including the new handler. The old handler is never sent to here.
            if (ticketAssigneeChanged.Origin.Type == OriginType.UserMerging)
            {

                // A ticket that can no longer be loaded ends the work silently, so no recipient
                // gets anything.
                if (!_ticketRepository.TryGet(ticketAssigneeChanged.TicketId, out var ticket))
                    return;

                // The link is computed once and shared by every message built from this template
                // data.
                var uri = _urlGenerator.GetTicketUri(ticket);

                // GetUsersWithDeleted lets a deleted handler still be matched by id. Single throws
                // if an id matches no user or several users. The cast throws if the event stored
                // under TicketAssigneeChangedEventId has another type. The user list is fetched
                // separately for each handler.
                var templateData = new TicketAssigneeChangedTemplateData()
                {
                    Ticket = ticket,
                    TicketUrl = uri,
                    NewAssignee = _userService.GetUsersWithDeleted()
                        .Single(u => u.Id == ticketAssigneeChanged.NewAssigneeId),
                    OldAssignee = _userService.GetUsersWithDeleted()
                        .Single(u => u.Id == ticketAssigneeChanged.OldAssigneeId),
                    TicketAssigneeChangedEvent = (TicketAssigneeChangedEvent)_ticketEventRepository
                        .Get(ticketAssigneeChanged.TicketAssigneeChangedEventId)
                };

                // OriginUser is never assigned in this branch, so the value passed here is
                // whatever the template data holds by default.
                ExcludeUserFromNotifications(templateData.OriginUser);
                // The new handler gets the merge template, and the notice is tagged
                // TicketAssigneeChanged_NewAssignee.
                ProcessUser<TicketAssigneeChangedByMergingNewAssigneeTemplate>(
                    templateData.NewAssignee,
                    templateData,
                    NotificationType.TicketAssigneeChanged_NewAssignee,
                    false);

                // .Result waits synchronously for the access check. The new handler's ongoing
                // absence is read only after this check returns true.
                if (_unitOfWork.HasReplacementUserAccessTo(templateData.NewAssignee, ticket).Result)
                {
                    // templatedata holds the replacement user, not template data. It is sent the
                    // merge watcher template under the watcher notification type.
                    var templatedata = templateData.NewAssignee.OngoingAbsence.ReplacementUser;
                    // Watcher is shared, mutable template data. It must be set before each call so
                    // the template and stored notice name the person being sent to.
                    templateData.Watcher = templatedata;
                    ProcessUser<TicketAssigneeChangedByMergingWatcherTemplate>(
                        templatedata,
                        templateData,
                        NotificationType.TicketAssigneeChanged_Watcher,
                        false);
                }
                // Only admins and agents among the watchers are notified. ToArray takes the list
                // once before the loop starts sending.
                var wathcers = _watcherService
                    .Get(ticket)
                    .Where(u => u.UserRoleHd == UserRoleHd.Admin ||
                                u.UserRoleHd == UserRoleHd.Agent)
                    .ToArray();

                // Watcher is overwritten on each pass. For example, with agent A and admin B
                // watching, A's message is built with Watcher = A and B's with Watcher = B, and B
                // is left in Watcher after the loop.
                foreach (var watcher in wathcers)
                {
                    templateData.Watcher = watcher;
                    ProcessUser<TicketAssigneeChangedByMergingWatcherTemplate>(
                        watcher,
                        templateData,
                        NotificationType.TicketAssigneeChanged_Watcher,
                        false);
                }

                return;
            }
            // User branch. The person who made the change is excluded first, so someone who
            // reassigns a ticket is not told about their own action.
            if (ticketAssigneeChanged.Origin.Type == OriginType.User)
            {
                // Same silent stop as the merge branch when the ticket cannot be loaded.
                if (!_ticketRepository.TryGet(ticketAssigneeChanged.TicketId, out var ticket))
                    return;

                var uri = _urlGenerator.GetTicketUri(ticket);

                // Unlike the merge branch, OriginUser is filled here from Origin.User.Id. The
                // origin must carry a user whose id matches exactly one user, or building the data
                // throws before anything is sent.
                var templateData = new TicketAssigneeChangedTemplateData()
                {
                    Ticket = ticket,
                    TicketUrl = uri,
                    NewAssignee = _userService.GetUsersWithDeleted()
                        .Single(u => u.Id == ticketAssigneeChanged.NewAssigneeId),
                    OldAssignee = _userService.GetUsersWithDeleted()
                        .Single(u => u.Id == ticketAssigneeChanged.OldAssigneeId),
                    OriginUser = _userService.GetUsersWithDeleted()
                        .Single(u => u.Id == ticketAssigneeChanged.Origin.User.Id),
                    TicketAssigneeChangedEvent = (TicketAssigneeChangedEvent)_ticketEventRepository
                        .Get(ticketAssigneeChanged.TicketAssigneeChangedEventId)
                };

                ExcludeUserFromNotifications(templateData.OriginUser);
                // New and old handlers go through ProcessAdminOrAgent. Watchers below go through
                // ProcessUser with false, like in the merge branch.
                ProcessAdminOrAgent<TicketAssigneeChangedNewAssigneeTemplate>(
                    templateData.NewAssignee,
                    templateData,
                    NotificationType.TicketAssigneeChanged_NewAssignee);

                // The new handler's replacement gets the plain watcher template through
                // ProcessAdminOrAgent, with Watcher set to that replacement.
                if (_unitOfWork.HasReplacementUserAccessTo(templateData.NewAssignee, ticket).Result)
                {
                    var templatedata = templateData.NewAssignee.OngoingAbsence.ReplacementUser;
                    templateData.Watcher = templatedata;
                    ProcessAdminOrAgent<TicketAssigneeChangedWatcherTemplate>(
                        templatedata,
                        templateData,
                        NotificationType.TicketAssigneeChanged_Watcher);
                }

                // The old handler is notified only in this branch; a merge never reaches them.
                ProcessAdminOrAgent<TicketAssigneeChangedOldAssigneeTemplate>(
                    templateData.OldAssignee,
                    templateData,
                    NotificationType.TicketAssigneeChanged_OldAssignee);

                // The old handler's replacement is checked separately from the new handler's. If
                // both checks pass, two watcher messages go out, each preceded by its own Watcher
                // assignment.
                if (_unitOfWork.HasReplacementUserAccessTo(templateData.OldAssignee, ticket).Result)
                {
                    var templatedata = templateData.OldAssignee.OngoingAbsence.ReplacementUser;
                    templateData.Watcher = templatedata;
                    ProcessAdminOrAgent<TicketAssigneeChangedWatcherTemplate>(
                        templatedata,
                        templateData,
                        NotificationType.TicketAssigneeChanged_Watcher);
                }

                var wathcers = _watcherService
                    .Get(ticket)
                    .Where(u => u.UserRoleHd == UserRoleHd.Admin ||
                                u.UserRoleHd == UserRoleHd.Agent)
                    .ToArray();

                // Watchers get the non-merge watcher template here, through ProcessUser with
                // false, and Watcher is rewritten on each pass.
                foreach (var watcher in wathcers)
                {
                    templateData.Watcher = watcher;
                    ProcessUser<TicketAssigneeChangedWatcherTemplate>(
                        watcher,
                        templateData,
                        NotificationType.TicketAssigneeChanged_Watcher,
                        false);
                }

                return;
            }
        }

        /// <summary>
        /// Called by the base class for each recipient. It stores one notice per call with both
        /// handlers and the origin user, which may be empty for merges.
        /// </summary>
        protected override void StoreNotification(User receiver, TicketAssigneeChangedTemplateData templateData,
            NotificationType notificationType)
        {
            // The notificationType argument, not the receiver's role, decides which kind of notice
            // is stored. Watcher and the change event are not passed in, so every notice from one
            // event carries the same ticket, origin and handlers.
            var notification = new TicketAssigneeChangedNotification(
                notificationType,
                receiver,
                templateData.Ticket,
                templateData.OriginUser,
                templateData.OldAssignee,
                templateData.NewAssignee);
            // Each call adds exactly one notice to the repository.
            _notificationRepository.Add(notification);
        }
    }
}
