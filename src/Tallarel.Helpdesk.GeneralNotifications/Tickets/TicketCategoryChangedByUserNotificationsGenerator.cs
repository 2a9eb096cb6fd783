/*
 * Builds the "category changed by user" notifications for one ticket event. CreateNotifications
 * requires a user origin and loads the ticket, returning quietly if the ticket is gone. It gathers
 * both categories (deleted ones included), the user who made the change and the stored event into
 * one shared template object. It excludes that user up front. It then processes the requester, the
 * assignee, the assignee's replacement and the watchers in that order through the base class,
 * which notifies each eligible user at most once. StoreNotification persists an entry naming the
 * receiver, the ticket, the originating user and the event.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCategoryChanged;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets;

public class TicketCategoryChangedByUserNotificationsGenerator : ANotificationsGenerator<TicketCategoryChangedByUserTemplateData>
{
    private readonly INotificationRepository _notificationRepository;
    private readonly ITicketEventRepository _ticketEventRepository;
    private readonly ICategoryRepositoryWithDeleted _categoryRepository;
    private readonly ITicketRepository _ticketRepository;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IUserService _userService;
    private readonly IWatcherService _watcherService;

    public TicketCategoryChangedByUserNotificationsGenerator(ITicketRepository ticketRepository,
        ITicketEventRepository ticketEventRepository, IUserService userService, IWatcherService watcherService,
        IHDEmailGenerator<TicketCategoryChangedByUserTemplateData> emailGenerator,
        INotificationRepository notificationRepository, UrlGenerator urlGenerator,
        IUnitOfWork unitOfWork, ICategoryRepositoryWithDeleted categoryRepository)
        : base(emailGenerator)
    {
        _ticketRepository = ticketRepository;
        _ticketEventRepository = ticketEventRepository;
        _userService = userService;
        _watcherService = watcherService;
        _notificationRepository = notificationRepository;
        _urlGenerator = urlGenerator;
        _unitOfWork = unitOfWork;
        _categoryRepository = categoryRepository;
    }

    public void CreateNotifications(TicketCategoryChanged ticketCategoryChanged)
    {
        Require.IsTrue(ticketCategoryChanged.Origin.Type == OriginType.User,
            () => new ArgumentException<Origin>($"Invalid origin type: {ticketCategoryChanged.Origin.Type}",
                ExceptionType.Undefined));

        if (!_ticketRepository.TryGet(ticketCategoryChanged.TicketId, out var ticket))
            return;

        var ticketUri = _urlGenerator.GetTicketUri(ticket);
        // Single throws when the originating user id matches no user or more than one, even among
        // deleted users, so such an event aborts before anyone is notified.
        var templateData = new TicketCategoryChangedByUserTemplateData
        {
            Ticket = ticket,
            TicketUrl = ticketUri,
            NewCategory = _categoryRepository.GetWithDeleted(ticketCategoryChanged.NewCategory.Id),
            OldCategory = _categoryRepository.GetWithDeleted(ticketCategoryChanged.OldCategory.Id),
            OriginUser = _userService.GetUsersWithDeleted()
                .Single(u => u.Id == ticketCategoryChanged.Origin.User.Id),
            TicketCategoryChangedEvent = (TicketCategoryChangedEvent)_ticketEventRepository.Get(ticketCategoryChanged.TicketCategoryChangedEventId)
        };

        // Keeps the person who made the change from being told about it: even if they are the
        // requester, assignee or a watcher, CanNotifyUser rejects them from here on.
        ExcludeUserFromNotifications(templateData.OriginUser);

        // The requester comes first here, so a requester who is also assignee or watcher is
        // notified as requester; ProcessUser lets end users through.
        templateData.Watcher = ticket.Requester;
        ProcessUser<TicketCategoryChangedByUserWatcherTemplate>(templateData.Watcher, templateData,
            NotificationType.CategoryChangedChangedByUser_Watcher);

        // Watchers
        if (ticket.Assignee != null)
        {
            templateData.Watcher = ticket.Assignee;
            // A null or end-user assignee is skipped by ProcessAdminOrAgent.
            ProcessAdminOrAgent<TicketCategoryChangedByUserWatcherTemplate>(templateData.Watcher, templateData,
                NotificationType.CategoryChangedChangedByUser_Watcher);

            // Blocks on the asynchronous check; only when it is true is the replacement from the
            // assignee's ongoing absence also notified, under the same agent-only rule.
            var sheepdogUser = _unitOfWork.HasReplacementUserAccessTo(ticket).Result;
            if (sheepdogUser)
            {
                var replacementUser = ticket.Assignee.OngoingAbsence.ReplacementUser;

                templateData.Watcher = replacementUser;
                ProcessAdminOrAgent<TicketCategoryChangedByUserWatcherTemplate>(replacementUser, templateData,
                    NotificationType.CategoryChangedChangedByUser_Watcher);
            }
        }

        // Each watcher overwrites Watcher on the shared template before processing; watchers
        // already reached in another role, or the origin user, are skipped by the base class.
        foreach (var watcher in _watcherService.Get(ticket).ToArray())
        {
            templateData.Watcher = watcher;
            ProcessUser<TicketCategoryChangedByUserWatcherTemplate>(templateData.Watcher, templateData,
                NotificationType.CategoryChangedChangedByUser_Watcher);
        }
    }

    protected override void StoreNotification(User receiver, TicketCategoryChangedByUserTemplateData templateData, NotificationType notificationType)
    {
        // Takes the originating user from the template data rather than from instance state, so
        // the stored entry depends only on the arguments passed in.
        var ticketCategoryNotification = new TicketCategoryChangedByUserNotification(notificationType, receiver, templateData.Ticket, templateData.OriginUser, templateData.TicketCategoryChangedEvent);
        _notificationRepository.Add(ticketCategoryNotification);
    }
}
