/*
 * Turns a successful automatic assignment into stored notices and e-mails for the assigned
 * handler, that handler's replacement when HasReplacementUserAccessTo holds, and admin or agent
 * watchers. It loads the ticket and fills one template data object with the link, the creator, the
 * assignee and the newest handler-change event on the ticket. Each recipient is handed to the
 * base-class helpers with its template and notification type. The StoreNotification override
 * records a TicketAssignmentSuccessfulNotification per recipient. Watcher is shared and is
 * rewritten before each watcher-style send.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Attributes.DI;
using Tallarel.Core.Domain.DomainEvents;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.HelpDesk.Domain.Extensions.Utils;
using Tallarel.HelpDesk.Domain.Extensions.Utils.Translation;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketAutoAssigned;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.TicketAssignments.DomainEvents;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
    /// <summary>
    /// Builds the notices when the system assigns a ticket automatically. There is no origin user
    /// here, so nobody is excluded from sending.
    /// </summary>
    [DIComponent]
    public class TicketAutoAssignedNotificationsGenerator :
        ANotificationsGenerator<TicketAutoAssignedTemplateData>
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly ITicketRepository _ticketRepository;
        private readonly UrlGenerator _urlGenerator;
        private readonly ITranslationServiceProvider _translationServiceProvider;
        private readonly IUserService _userService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IWatcherService _watcherService;

        /// <summary>
        /// No event repository is injected. The change event is read from the ticket's own events,
        /// and the translation service supplies the anonymous creator.
        /// </summary>
        public TicketAutoAssignedNotificationsGenerator(
            ITicketRepository ticketRepository,
            IUserService userService,
            IHDEmailGenerator<TicketAutoAssignedTemplateData> emailGenerator,
            INotificationRepository notificationRepository,
            IWatcherService watcherService,
            UrlGenerator urlGenerator,
            ITranslationServiceProvider translationServiceProvider,
            IUnitOfWork unitOfWork)
            : base(emailGenerator)
        {
            _ticketRepository = ticketRepository;
            _userService = userService;
            _notificationRepository = notificationRepository;
            _watcherService = watcherService;
            _urlGenerator = urlGenerator;
            _translationServiceProvider = translationServiceProvider;
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Runs for every successful assignment event. It returns early only when the ticket cannot
        /// be loaded.
        /// </summary>
        public void CreateNotifications(TicketAssignementSuccessful ticketAssignmentSuccessful)
        {
            // A ticket that cannot be loaded ends the work with nothing sent or stored.
            if (!_ticketRepository.TryGet(ticketAssignmentSuccessful.TicketId, out var ticket))
                return;

            var uri = _urlGenerator.GetTicketUri(ticket);

            // CreatorUser is used when set; otherwise AnonymousUser().Result waits synchronously
            // for the anonymous user. First throws if the ticket has no
            // TicketAssigneeChangedEvent. With two such events created at t1 and a later t2,
            // OrderByDescending puts the t2 event first, so that one is used.
            var templateData = new TicketAutoAssignedTemplateData()
            {
                Ticket = ticket,
                Creator = ticket.CreatorUser ?? _translationServiceProvider.AnonymousUser().Result,
                TicketUrl = uri,
                Assignee = _userService.GetUsersWithDeleted()
                    .Single(u => u.Id == ticketAssignmentSuccessful.AssigneeId),
                TicketAssigneeChangedEvent = ticket.Events.OfType<TicketAssigneeChangedEvent>()
                    .OrderByDescending(te => te.CreationDate).First()
            };

            // Single has already thrown if no user matched, so this check only matters if the user
            // service returns null entries.
            if (templateData.Assignee != null)
            {
                // The assignee gets the assignee template under the TicketAutoAssigned_Assignee
                // notification type.
                ProcessAdminOrAgent<TicketAutoAssignedAssigneeTemplate>(
            templateData.Assignee,
            templateData,
            NotificationType.TicketAutoAssigned_Assignee);

                // .Result blocks on the access check. The assignee's ongoing absence is read only
                // after the check returns true.
                if (_unitOfWork.HasReplacementUserAccessTo(templateData.Assignee, ticket).Result)
                {
                    // templatedata is the replacement user. It receives the watcher template, not
                    // the assignee template.
                    var templatedata = templateData.Assignee.OngoingAbsence.ReplacementUser;
                    // Watcher must be set before sending, because the template and the stored
                    // notice read the current recipient from it.
                    templateData.Watcher = templatedata;
                    ProcessAdminOrAgent<TicketAutoAssignedWatcherTemplate>(
                        templatedata,
                        templateData,
                        NotificationType.TicketAutoAssigned_Watcher);
                }
            }

            // Only watchers who are admins or agents are notified. Everyone else following the
            // ticket is skipped.
            var watchers = _watcherService
                .Get(ticket)
                .Where(u => u.UserRoleHd == UserRoleHd.Admin ||
                            u.UserRoleHd == UserRoleHd.Agent)
                .ToList();

            // Watchers go through ProcessUser with false, while the assignee and replacement go
            // through ProcessAdminOrAgent. ToList fixes the filtered set before any sending
            // starts.
            foreach (var watcher in watchers)
            {
                // Set on each pass so the message built for this watcher names this watcher.
                templateData.Watcher = watcher;
                ProcessUser<TicketAutoAssignedWatcherTemplate>(
                    watcher,
                    templateData,
                    NotificationType.TicketAutoAssigned_Watcher,
                    false);
            }
        }

        /// <summary>
        /// Stores one notice per recipient, naming the ticket and the assigned handler.
        /// </summary>
        protected override void StoreNotification(User receiver, TicketAutoAssignedTemplateData templateData,
            NotificationType notificationType)
        {
            // Only the ticket and assignee are stored. Creator, Watcher and the change event sit
            // in the template data but never reach the notice.
            var notification = new TicketAssignmentSuccessfulNotification(
                notificationType,
                receiver,
                templateData.Ticket,
                templateData.Assignee);
            // Each call adds exactly one notice to the repository.
            _notificationRepository.Add(notification);
        }
    }
}
