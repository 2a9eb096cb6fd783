/*
 * Tells a user they were removed as a watcher of a ticket. CreateNotifications accepts only
 * explicit removals and loads the ticket, returning quietly if it is gone. It resolves the removed
 * watcher and the acting user, deleted accounts included, and sends to the removed watcher alone
 * through the base class. StoreNotification records who removed whom from which ticket.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Watchers;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Watchers;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.GeneralNotifications.Watchers;

public class WatcherRemovedNotificationsGenerator : ANotificationsGenerator<WatcherRemovedTemplateData>
{
    private readonly INotificationRepository _notificationRepository;
    private readonly ITicketRepository _ticketRepository;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUserService _userService;

    public WatcherRemovedNotificationsGenerator(IHDEmailGenerator<WatcherRemovedTemplateData> emailGenerator,
        ITicketRepository ticketRepository, IUserService userService,
        INotificationRepository notificationRepository, UrlGenerator urlGenerator)
        : base(emailGenerator)
    {
        _ticketRepository = ticketRepository;
        _userService = userService;
        _notificationRepository = notificationRepository;
        _urlGenerator = urlGenerator;
    }

    public void CreateNotifications(TicketWatcherRemoved ticketWatcherRemoved)
    {
        // Non-explicit removals raise an exception rather than being ignored, so callers must
        // filter them out before calling.
        Require.IsTrue(ticketWatcherRemoved.Explicitly,
            () => new ArgumentException<TicketWatcherRemoved>(
                "Watcher notifications can be created only on explicit add/remove actions", ExceptionType.Undefined));

        if (!_ticketRepository.TryGet(ticketWatcherRemoved.TicketId, out var ticket))
            return;

        // Deleted accounts are still resolved here; the base class then rejects a deleted watcher,
        // so no email or record is produced for them.
        var watcher = _userService.GetWithDeleted(ticketWatcherRemoved.WatcherId);
        var originUser = _userService.GetWithDeleted(ticketWatcherRemoved.Origin.User.Id);
        var templateData = new WatcherRemovedTemplateData
        {
            Ticket = ticket,
            TicketUrl = _urlGenerator.GetTicketUri(ticket),
            Watcher = watcher,
            OriginUser = originUser
        };

        // Example: a user who removes themselves is both the origin and the watcher, so this
        // exclusion suppresses their own notification.
        ExcludeUserFromNotifications(originUser);
        ProcessUser<WatcherRemovedOldWatcherTemplate>(templateData.Watcher, templateData,
            NotificationType.WatcherRemoved_OldWatcher);
    }

    protected override void StoreNotification(User receiver, WatcherRemovedTemplateData templateData,
        NotificationType notificationType)
    {
        // The notificationType argument is not used; the record is built only from the origin
        // user, the receiver and the ticket.
        var notification = new WatcherRemovedNotification(templateData.OriginUser, receiver, templateData.Ticket);
        _notificationRepository.Add(notification);
    }
}
