/*
 * Turns a watcher-added event into one pass through the base class for the added watcher.
 * CreateNotifications throws on non-explicit events and returns quietly when the ticket is
 * missing. For a non-automation origin it loads and excludes the origin user, then builds the
 * template data and hands the watcher once to ProcessUser. The base class checks eligibility,
 * sends the e-mail and calls the overridden StoreNotification, which builds the stored record from
 * the same template data.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Watchers;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors.Templates;
using Tallarel.Helpdesk.Email.Templates.Watchers;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.GeneralNotifications.Watchers;

/// <summary>
/// Notifies the newly added watcher, naming the person or the automation that added them.
/// </summary>
public class WatcherAddedNotificationsGenerator : ANotificationsGenerator<WatcherAddedTemplateData>
{
    private readonly INotificationRepository _notificationRepository;
    private readonly ITicketRepository _ticketRepository;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUserService _userService;

    public WatcherAddedNotificationsGenerator(IHDEmailGenerator<WatcherAddedTemplateData> emailGenerator,
        ITicketRepository ticketRepository, IUserService userService,
        INotificationRepository notificationRepository, UrlGenerator urlGenerator)
        : base(emailGenerator)
    {
        _ticketRepository = ticketRepository;
        _userService = userService;
        _notificationRepository = notificationRepository;
        _urlGenerator = urlGenerator;
    }

    public void CreateNotifications(TicketWatcherAdded ticketWatcherAdded)
    {
        // Only explicit additions are accepted. Other events throw.
        Require.IsTrue(ticketWatcherAdded.Explicitly,
            () => new ArgumentException<TicketWatcherAdded>(
                "Watcher notifications can be created only on explicit add/remove actions", ExceptionType.Undefined));

        // The explicit check runs first, so a non-explicit event for a missing ticket still
        // throws.
        if (!_ticketRepository.TryGet(ticketWatcherAdded.TicketId, out var ticket))
            return;

        // Deleted users are included in this lookup. Whether the watcher is actually reached is
        // decided later by the base class checks.
        var watcher = _userService.GetWithDeleted(ticketWatcherAdded.WatcherId);

        // Stays null for automation origins, so the template and stored notification get no origin
        // user.
        User originUser = null;

        // Automations have no user to load or exclude. For people, exclusion must precede
        // ProcessUser so self-added watchers are skipped.
        if (ticketWatcherAdded.Origin.Type != OriginType.Automation)
        {
            originUser = _userService.GetWithDeleted(ticketWatcherAdded.Origin.User.Id);
            ExcludeUserFromNotifications(originUser);
        }

        // OriginType comes from the event's origin, so the template can tell a person from an
        // automation even when OriginUser is null.
        var templateData = new WatcherAddedTemplateData
        {
            Ticket = ticket,
            TicketUrl = _urlGenerator.GetTicketUri(ticket),
            Watcher = watcher,
            OriginUser = originUser,
            OriginType = OriginTypeTemplate.GetTemplate(ticketWatcherAdded.Origin.Type)
        };

        // If the watcher has no valid e-mail address, the e-mail is skipped but the notification
        // is still stored.
        ProcessUser<WatcherAddedNewWatcherTemplate>(templateData.Watcher,
            templateData, NotificationType.WatcherAdded_NewWatcher);
    }

    protected override void StoreNotification(User receiver, WatcherAddedTemplateData templateData,
        NotificationType notificationType)
    {
        // The notificationType argument is not used here. The record is built from the origin user
        // (null for automations), the receiver and the ticket.
        var notification = new WatcherAddedNotification(templateData.OriginUser, receiver, templateData.Ticket);
        _notificationRepository.Add(notification);
    }
}
