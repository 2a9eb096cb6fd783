/*
 * Turns a change of a ticket's requester into stored notifications. It loads the ticket and fills
 * one template data object. When the event has no old requester id, the old requester is a
 * translated anonymous user. When the change came from merging users, the origin user is null.
 * Merges and all other origins then take separate paths that differ in templates and in who is
 * excluded: a merge excludes the old requester, any other origin excludes the acting user and also
 * notifies the old requester. StoreNotification turns each receiver plus the shared data into a
 * TicketRequesterChangedNotification.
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
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketRequesterChanged;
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
/// Notification generator for <see cref="TicketRequesterChanged"/> event.
/// </summary>
public class TicketRequesterChangedNotificationsGenerator : ANotificationsGenerator<TicketRequesterChangedTemplateData>
{
    private readonly INotificationRepository _notificationRepository;
    private readonly ITicketEventRepository _ticketEventRepository;
    private readonly ITicketRepository _ticketRepository;
    private readonly UrlGenerator _urlGenerator;
    /// <summary>
    /// Supplies the anonymous user used when the event carries no old requester id.
    /// </summary>
    private readonly ITranslationServiceProvider _translationServiceProvider;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserService _userService;
    private readonly IWatcherService _watcherService;

    /// <summary>
    /// The email generator is passed to the base class and not stored here.
    /// </summary>
    public TicketRequesterChangedNotificationsGenerator(
        ITicketRepository ticketRepository,
        ITicketEventRepository ticketEventRepository,
        IUserService userService,
        IWatcherService watcherService,
        IHDEmailGenerator<TicketRequesterChangedTemplateData> emailGenerator,
        INotificationRepository notificationRepository,
        UrlGenerator urlGenerator,
        ITranslationServiceProvider translationServiceProvider,
        IUnitOfWork unitOfWork) : base(emailGenerator)
    {
        _ticketRepository = ticketRepository;
        _ticketEventRepository = ticketEventRepository;
        _userService = userService;
        _watcherService = watcherService;
        _notificationRepository = notificationRepository;
        _urlGenerator = urlGenerator;
        _translationServiceProvider = translationServiceProvider;
        _unitOfWork = unitOfWork;
    }

    /// <summary>
    /// Creates notifications about requester changes to be sent.
    /// </summary>
    /// <param name="ticketRequesterChanged">Requester changed domain event.</param>
    public void CreateNotifications(TicketRequesterChanged ticketRequesterChanged)
    {
        // A missing ticket ends handling before any exclusion or notification.
        if (!_ticketRepository.TryGet(ticketRequesterChanged.TicketId, out var ticket))
        {
            return;
        }

        var ticketUrl = _urlGenerator.GetTicketUri(ticket);

        // User lookups include deleted users and use Single, so an id matching no user or several
        // throws. Origin.User is read only for non-merge origins, so a merge leaves OriginUser
        // null. AnonymousUser().Result blocks on the translation call. The cast throws if the
        // stored event is not a TicketRequesterChangedEvent.
        var templateData = new TicketRequesterChangedTemplateData
        {
            Ticket = ticket,
            TicketUrl = ticketUrl,
            NewRequester = _userService.GetUsersWithDeleted().Single(
                u => u.Id == ticketRequesterChanged.NewRequesterId),
            OldRequester = ticketRequesterChanged.OldRequesterId.HasValue
                ? _userService.GetUsersWithDeleted().Single(
                    u => u.Id == ticketRequesterChanged.OldRequesterId)
                : _translationServiceProvider.AnonymousUser().Result,
            OriginUser = ticketRequesterChanged.Origin.Type != OriginType.UserMerging
                ? _userService.GetUsersWithDeleted().Single(u =>
                    u.Id == ticketRequesterChanged.Origin.User.Id)
                : null,
            TicketRequesterChangedEvent =
                (TicketRequesterChangedEvent)_ticketEventRepository.Get(
                    ticketRequesterChanged.TicketRequesterChangedEventId)
        };

        // On a merge the old requester is excluded and hears nothing, and the flow returns before
        // the user-origin branch.
        if (ticketRequesterChanged.Origin.Type == OriginType.UserMerging)
        {
            ExcludeUserFromNotifications(templateData.OldRequester);
            CreateNotificationForMergingOrigin(templateData, ticket);
            return;
        }
        // For a user change the person who made it is excluded from every receiver below.
        ExcludeUserFromNotifications(templateData.OriginUser);
        // Every origin other than UserMerging reaches this path, not only OriginType.User;
        // Origin.User was already read for it when the data was built.
        CreateNotificationForUserOrigin(templateData, ticket);
    }

    protected override void StoreNotification(
        User receiver,
        TicketRequesterChangedTemplateData templateData,
        NotificationType notificationType)
    {
        // An id of zero or less marks the anonymous placeholder, which is stored as no old
        // requester rather than as a user.
        var oldRequester = templateData.OldRequester.Id > 0
            ? templateData.OldRequester
            : null;
        // Receiver and type vary per call; ticket, origin user, old and new requester come from
        // the shared data. For merges the origin user passed here is null.
        var notification = new TicketRequesterChangedNotification(notificationType, receiver, templateData.Ticket,
            templateData.OriginUser, oldRequester,
            templateData.NewRequester);
        _notificationRepository.Add(notification);
    }

    /// <summary>
    /// Merge flow: new requester first with the merge template, then assignee, assignee's
    /// replacement and admin or agent watchers with the merge watcher template. The old requester
    /// was excluded by the caller and gets nothing.
    /// </summary>
    private void CreateNotificationForMergingOrigin(TicketRequesterChangedTemplateData templateData, Ticket ticket)
    {
        ProcessUser<TicketRequesterChangedByMergingNewRequesterTemplate>(templateData.NewRequester,
            templateData, NotificationType.TicketRequesterChanged_NewRequester);

        // Without an assignee, both the assignee and replacement steps are skipped and only
        // watchers follow.
        if (ticket.Assignee is not null)
        {
            // Watcher must be set before each Process call because the template reads it for the
            // current receiver.
            templateData.Watcher = ticket.Assignee;

            ProcessAdminOrAgent<TicketRequesterChangedByMergingWatcherTemplate>(ticket.Assignee,
                templateData, NotificationType.TicketRequesterChanged_Watcher);

            // This overload takes only the ticket, unlike the assignee-removal generator, which
            // also passes the old assignee. Result blocks on the check, and the next line relies
            // on a true result to find a replacement on the assignee's ongoing absence.
            if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
            {
                var assigneeReplacement = ticket.Assignee.OngoingAbsence.ReplacementUser;
                templateData.Watcher = assigneeReplacement;

                ProcessAdminOrAgent<TicketRequesterChangedByMergingWatcherTemplate>(assigneeReplacement,
                    templateData, NotificationType.TicketRequesterChanged_Watcher);
            }
        }

        // Only root admins and agents among the watchers are notified; other roles are left out.
        var watchers = _watcherService.Get(ticket)
            .Where(u => u.UserRoleHd == UserRoleHd.Admin || u.UserRoleHd == UserRoleHd.Agent).ToArray();
        // The filtered list is materialized once; an empty list sends nothing further.
        foreach (var watcher in watchers)
        {
            templateData.Watcher = watcher;
            ProcessUser<TicketRequesterChangedByMergingWatcherTemplate>(watcher, templateData,
                NotificationType.TicketRequesterChanged_Watcher);
        }
    }

    /// <summary>
    /// User-change flow: like the merge flow, but the old requester also gets told the ticket was
    /// taken from them.
    /// </summary>
    private void CreateNotificationForUserOrigin(TicketRequesterChangedTemplateData templateData, Ticket ticket)
    {
        // Same order as the merge flow but with the non-merge templates and an extra old-requester
        // step: new requester, old requester, assignee, replacement, watchers.
        ProcessUser<TicketRequesterChangedNewRequesterTemplate>(templateData.NewRequester,
            templateData, NotificationType.TicketRequesterChanged_NewRequester);

        // When the old requester is the anonymous placeholder it is still passed through, so
        // ProcessUser decides what happens to it.
        ProcessUser<TicketRequesterChangedOldRequesterTemplate>(templateData.OldRequester, templateData,
            NotificationType.TicketRequesterChanged_OldRequester);

        // As in the merge flow, no assignee means no assignee or replacement notifications.
        if (ticket.Assignee is not null)
        {
            templateData.Watcher = ticket.Assignee;

            ProcessAdminOrAgent<TicketRequesterChangedWatcherTemplate>(ticket.Assignee, templateData,
                NotificationType.TicketRequesterChanged_Watcher);

            // Result blocks; a true result is what the next line relies on to read ReplacementUser
            // from the assignee's ongoing absence.
            if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
            {
                var assigneeReplacement = ticket.Assignee.OngoingAbsence.ReplacementUser;
                templateData.Watcher = assigneeReplacement;

                ProcessAdminOrAgent<TicketRequesterChangedWatcherTemplate>(assigneeReplacement, templateData,
                    NotificationType.TicketRequesterChanged_Watcher);
            }
        }

        // Same role filter as the merge flow; only the template differs.
        var watchers = _watcherService.Get(ticket)
            .Where(u => u.UserRoleHd == UserRoleHd.Admin || u.UserRoleHd == UserRoleHd.Agent).ToArray();
        foreach (var watcher in watchers)
        {
            // Reassigned for every watcher because the template data is one shared object reused
            // across all receivers.
            templateData.Watcher = watcher;

            ProcessUser<TicketRequesterChangedWatcherTemplate>(watcher, templateData,
                NotificationType.TicketRequesterChanged_Watcher);
        }
    }
}
