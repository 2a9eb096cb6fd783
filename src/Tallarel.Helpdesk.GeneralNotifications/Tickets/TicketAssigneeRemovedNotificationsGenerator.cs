/*
 * Turns an assignee removal made by a user into stored notifications for the ticket. It loads the
 * ticket and fills one template data object with the ticket link, the old assignee, the super
 * admin, the acting user and the matching ticket event. That same object is passed to the base
 * class's Process methods for each receiver: the super admin, the old assignee, the old assignee's
 * replacement when the unit of work reports one with access, and the ticket's admin or agent
 * watchers. StoreNotification builds the persisted record from a receiver and that shared data.
 */
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeRemoved;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Extensions.Utils.Translation;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.DomainCore.Repository;
using Ticket = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets;

/// <summary>
/// TicketAssigneeRemoved notification generator.
/// </summary>
public class TicketAssigneeRemovedNotificationsGenerator :
    ANotificationsGenerator<TicketAssigneeRemovedTemplateData>
{
    /// <summary>
    /// Receives the TicketAssigneeRemovedNotification records built in StoreNotification.
    /// </summary>
    private readonly INotificationRepository _notificationRepository;
    private readonly ITicketEventRepository _ticketEventRepository;
    private readonly ITicketRepository _ticketRepository;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserService _userService;
    private readonly IWatcherService _watcherService;

    /// <summary>
    /// The email generator goes straight to the base class and is not kept in a field here.
    /// </summary>
    public TicketAssigneeRemovedNotificationsGenerator(
        ITicketRepository ticketRepository,
        ITicketEventRepository ticketEventRepository,
        IUserService userService,
        IWatcherService watcherService,
        IHDEmailGenerator<TicketAssigneeRemovedTemplateData> emailGenerator,
        INotificationRepository notificationRepository,
        UrlGenerator urlGenerator,
        IUnitOfWork unitOfWork) : base(emailGenerator)
    {
        _ticketRepository = ticketRepository;
        _ticketEventRepository = ticketEventRepository;
        _userService = userService;
        _watcherService = watcherService;
        _notificationRepository = notificationRepository;
        _urlGenerator = urlGenerator;
        _unitOfWork = unitOfWork;
    }

    /// <summary>
    /// Creates notifications about assignee removal to be sent.
    /// </summary>
    /// <param name="ticketAssigneeRemoved">Assignee removed domain event.</param>
    public void CreateNotifications(TicketAssigneeRemoved ticketAssigneeRemoved)
    {
        // Assignee removals from any origin other than a user are ignored silently, unlike status
        // changes, which throw.
        if (ticketAssigneeRemoved.Origin.Type != OriginType.User)
        {
            return;
        }

        // A ticket that no longer exists produces no notifications.
        if (!_ticketRepository.TryGet(ticketAssigneeRemoved.TicketId, out var ticket))
        {
            return;
        }

        // The link is computed once and shared by every receiver.
        var ticketUrl = _urlGenerator.GetTicketUri(ticket);
        // The super admin is always a receiver unless they made the removal, in which case the
        // exclusion below skips them.
        var superAdmin = _userService.Get(_userService.GetSuperAdminId());

        // One data object serves every receiver below; only Watcher changes between calls. Both
        // user lookups include deleted users and use Single, so they throw when the id matches no
        // user or more than one. The explicit cast throws if the stored event is of another type.
        var templateData = new TicketAssigneeRemovedTemplateData
        {
            Ticket = ticket,
            TicketUrl = ticketUrl,
            OldAssignee = _userService.GetUsersWithDeleted().Single(
                u => u.Id == ticketAssigneeRemoved.OldAssigneeId),
            SuperAdmin = superAdmin,
            OriginUser = _userService.GetUsersWithDeleted().Single(u =>
                u.Id == ticketAssigneeRemoved.Origin.User.Id),
            TicketAssigneeChangedEvent =
                (TicketAssigneeChangedEvent)_ticketEventRepository.Get(
                    ticketAssigneeRemoved.TicketAssigneeChangedEventId)
        };

        // Exclusion must come first so the user who removed the assignee gets nothing, even as
        // super admin, old assignee or watcher.
        ExcludeUserFromNotifications(templateData.OriginUser);

        ProcessAdminOrAgent<TicketAssigneeRemovedRootAdminTemplate>(superAdmin, templateData,
            NotificationType.TicketAssigneeRemoved_RootAdmin);
        ProcessAdminOrAgent<TicketAssigneeRemovedOldAssigneeTemplate>(templateData.OldAssignee,
            templateData,
            NotificationType.TicketAssigneeRemoved_OldAssignee);

        // Result blocks until the asynchronous check finishes. The next line relies on a true
        // result to find a replacement user on the old assignee's ongoing absence.
        if (_unitOfWork.HasReplacementUserAccessTo(templateData.OldAssignee, ticket).Result)
        {
            var assigneeReplacement = templateData.OldAssignee.OngoingAbsence.ReplacementUser;
            // Watcher is pointed at the replacement before it is processed, the same way each
            // watcher is set in the loop below.
            templateData.Watcher = assigneeReplacement;

            ProcessAdminOrAgent<TicketAssigneeRemovedWatcherTemplate>(assigneeReplacement, templateData,
                NotificationType.TicketAssigneeRemoved_Watcher);
        }

        // Only admin and agent watchers are notified, each with Watcher set to that receiver
        // first.
        var watchers = _watcherService.Get(ticket)
            .Where(u => u.UserRoleHd == UserRoleHd.Admin || u.UserRoleHd == UserRoleHd.Agent).ToArray();
        // With no admin or agent watchers the loop does nothing; afterwards Watcher still holds
        // the last user processed.
        foreach (var watcher in watchers)
        {
            templateData.Watcher = watcher;
            ProcessUser<TicketAssigneeRemovedWatcherTemplate>(watcher, templateData,
                NotificationType.TicketAssigneeRemoved_Watcher);
        }
    }

    /// <summary>
    /// The notification type passed in tells the receiver kinds apart, e.g.
    /// TicketAssigneeRemoved_RootAdmin for the super admin. Ticket, acting user and old assignee
    /// come unchanged from the shared data.
    /// </summary>
    protected override void StoreNotification(
        User receiver,
        TicketAssigneeRemovedTemplateData templateData,
        NotificationType notificationType)
    {
        var notification = new TicketAssigneeRemovedNotification(notificationType, receiver, templateData.Ticket,
            templateData.OriginUser, templateData.OldAssignee);
        _notificationRepository.Add(notification);
    }
}
