/*
 * Builds the "category changed by automation" notifications for one ticket event.
 * CreateNotifications checks that the event came from an automation run and loads the ticket,
 * returning quietly if the ticket no longer exists. It also loads the run, both categories
 * (deleted ones included) and the stored event. It then feeds one shared template object through
 * the base class for the assignee, the assignee's replacement, the requester and the watchers, in
 * that order. Because the base class remembers everyone it processed, a user who fills several of
 * these roles is notified once, under the first role reached. StoreNotification persists an entry
 * linking the receiver to the ticket, the run and the event.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCategoryChanged;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets;

public class TicketCategoryChangedByAutomationNotificationsGenerator : ANotificationsGenerator<TicketCategoryChangedByAutomationTemplateData>
{
    private readonly IAutomationRunRepository _automationRunRepository;
    private readonly INotificationRepository _notificationRepository;
    private readonly ITicketEventRepository _ticketEventRepository;
    private readonly ICategoryRepositoryWithDeleted _categoryRepository;
    private readonly ITicketRepository _ticketRepository;
    private readonly UrlGenerator _urlGenerator;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IWatcherService _watcherService;
    /// <summary>
    /// Set by CreateNotifications before any receiver is processed, because the StoreNotification
    /// override receives only the receiver, template data and type but still needs the run; each
    /// call overwrites it.
    /// </summary>
    private AutomationRun _automationRun;

    public TicketCategoryChangedByAutomationNotificationsGenerator(ITicketRepository ticketRepository,
        ITicketEventRepository ticketEventRepository, IAutomationRunRepository automationRunRepository,
        IWatcherService watcherService, IHDEmailGenerator<TicketCategoryChangedByAutomationTemplateData> emailGenerator,
        INotificationRepository notificationRepository, UrlGenerator urlGenerator,
        IUnitOfWork unitOfWork, ICategoryRepositoryWithDeleted categoryRepository)
        : base(emailGenerator)
    {
        _ticketRepository = ticketRepository;
        _ticketEventRepository = ticketEventRepository;
        _automationRunRepository = automationRunRepository;
        _watcherService = watcherService;
        _notificationRepository = notificationRepository;
        _urlGenerator = urlGenerator;
        _unitOfWork = unitOfWork;
        _categoryRepository = categoryRepository;
    }

    public void CreateNotifications(TicketCategoryChanged ticketCategoryChanged)
    {
        Require.IsTrue(ticketCategoryChanged.Origin.Type == OriginType.Automation,
            () => new ArgumentException<Origin>($"Invalid origin type: {ticketCategoryChanged.Origin.Type}",
                ExceptionType.Undefined));

        // Checked before the ticket lookup, so the later read of AutomationRunId.Value cannot fail
        // on a missing run id.
        Require.IsTrue(ticketCategoryChanged.Origin.AutomationRunId.HasValue,
            () => new ArgumentException<Origin>("AutomationRunId not provided", ExceptionType.Undefined));

        if (!_ticketRepository.TryGet(ticketCategoryChanged.TicketId, out var ticket))
            return;

        var ticketUri = _urlGenerator.GetTicketUri(ticket);

        _automationRun = _automationRunRepository.Get(ticketCategoryChanged.Origin.AutomationRunId.Value);
        var automation = _automationRun.Automation;
        var templateData = new TicketCategoryChangedByAutomationTemplateData
        {
            Ticket = ticket,
            TicketUrl = ticketUri,
            NewCategory = _categoryRepository.GetWithDeleted(ticketCategoryChanged.NewCategory.Id),
            OldCategory = _categoryRepository.GetWithDeleted(ticketCategoryChanged.OldCategory.Id),
            AutomationName = automation.Subject,
            TicketCategoryChangedEvent = (TicketCategoryChangedEvent)_ticketEventRepository.Get(ticketCategoryChanged.TicketCategoryChangedEventId)
        };

        // Watchers
        if (ticket.Assignee != null)
        {
            templateData.Watcher = ticket.Assignee;
            // ProcessAdminOrAgent drops an end-user assignee here; the requester below goes
            // through ProcessUser, so an end user can still be notified as requester.
            ProcessAdminOrAgent<TicketCategoryChangedByAutomationWatcherTemplate>(ticket.Assignee, templateData,
                NotificationType.CategoryChangedChangedByAutomation_Watcher);

            // Blocks on the asynchronous check; only when it reports access is the replacement
            // from the assignee's ongoing absence notified too, under the same agent-only rule.
            var sheepdogUser = _unitOfWork.HasReplacementUserAccessTo(ticket).Result;
            if (sheepdogUser)
            {
                var replacementUser = ticket.Assignee.OngoingAbsence.ReplacementUser;

                templateData.Watcher = replacementUser;
                ProcessAdminOrAgent<TicketCategoryChangedByAutomationWatcherTemplate>(replacementUser, templateData,
                    NotificationType.CategoryChangedChangedByAutomation_Watcher);
            }
        }

        // Example: if the assignee is also the requester, they were recorded above, so this call
        // returns early and they get one notification, as watcher-assignee.
        templateData.Watcher = ticket.Requester;
        ProcessUser<TicketCategoryChangedByAutomationWatcherTemplate>(ticket.Requester, templateData,
            NotificationType.CategoryChangedChangedByAutomation_Watcher);

        // Each iteration overwrites Watcher here and Receiver inside ProcessUser on the same
        // template object, so the data sent always reflects the current watcher only.
        foreach (var watcher in _watcherService.Get(ticket).ToArray())
        {
            templateData.Watcher = watcher;
            ProcessUser<TicketCategoryChangedByAutomationWatcherTemplate>(watcher, templateData,
                NotificationType.CategoryChangedChangedByAutomation_Watcher);
        }
    }

    protected override void StoreNotification(User receiver, TicketCategoryChangedByAutomationTemplateData templateData, NotificationType notificationType)
    {
        // Reads _automationRun from the instance, so this must only be reached from within
        // CreateNotifications after the run has been loaded.
        var ticketCategoryNotification = new TicketCategoryChangedByAutomationNotification(notificationType, receiver, templateData.Ticket, _automationRun, templateData.TicketCategoryChangedEvent);
        _notificationRepository.Add(ticketCategoryNotification);
    }
}
