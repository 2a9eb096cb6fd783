/*
 * Creates notifications when an automation changes a ticket's priority. CreateNotifications checks
 * the origin, then loads the ticket, the automation run, both priorities and the stored event into
 * a TicketPriorityChangedByAutomationTemplateData. It passes that object, with a changing Watcher,
 * to the assignee and any replacement via ProcessAdminOrAgent, and to the requester and each
 * watcher via ProcessUser, all with one notification type. The run is kept in the _automationRun
 * field, which StoreNotification reads. StoreNotification therefore relies on CreateNotifications
 * having loaded the run for the same event first.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketPriorityChanged;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketPriorityChangedByAutomationNotificationsGenerator :
		ANotificationsGenerator<TicketPriorityChangedByAutomationTemplateData>
	{
		private readonly IAutomationRunRepository _automationRunRepository;
		private readonly INotificationRepository _notificationRepository;

		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly IPriorityRepositoryWithDeleted _priorityRepository;
		private readonly ITicketRepository _ticketRepository;

		private readonly UrlGenerator _urlGenerator;

		private readonly IUnitOfWork _unitOfWork;
		private readonly IWatcherService _watcherService;

		/// <summary>
		/// Holds the run loaded by the most recent CreateNotifications call so that
		/// StoreNotification can attach it to each notification.
		/// </summary>
		private AutomationRun _automationRun;

		public TicketPriorityChangedByAutomationNotificationsGenerator(
			ITicketRepository ticketRepository,
			ITicketEventRepository ticketEventRepository,
			IAutomationRunRepository automationRunRepository,
			IWatcherService watcherService,
			IHDEmailGenerator<TicketPriorityChangedByAutomationTemplateData> emailGenerator,
			INotificationRepository notificationRepository,
			UrlGenerator urlGenerator,
			IUnitOfWork unitOfWork,
			IPriorityRepositoryWithDeleted priorityRepository
		) : base(emailGenerator)
		{
			_ticketRepository = ticketRepository;
			_ticketEventRepository = ticketEventRepository;
			_automationRunRepository = automationRunRepository;
			_watcherService = watcherService;
			_notificationRepository = notificationRepository;
			_urlGenerator = urlGenerator;
			_unitOfWork = unitOfWork;
			_priorityRepository = priorityRepository;
		}

		public void CreateNotifications(TicketPriorityChanged ticketPriorityChanged)
		{
			// Both checks run before any lookup. The origin must be an automation and must carry a
			// run id, and the .Value read below relies on that id.
			Require.IsTrue(
				ticketPriorityChanged.Origin.Type is OriginType.Automation,
				() => new ArgumentException<Origin>(string.Format("Invalid origin type: {0}", ticketPriorityChanged.Origin.Type)));

			Require.IsTrue(
				ticketPriorityChanged.Origin.AutomationRunId.HasValue,
				() => new ArgumentException<Origin>("AutomationRunId not provided"));

			// If the ticket is missing, the method returns without creating notifications.
			if (!_ticketRepository.TryGet(ticketPriorityChanged.TicketId, out var ticket))
			{
				return;
			}

			var ticketUri = _urlGenerator.GetTicketUri(ticket);

			// Assigned to the field rather than to a local, because StoreNotification has no other
			// way to reach the run.
			_automationRun = _automationRunRepository.Get(ticketPriorityChanged.Origin.AutomationRunId.Value);
			var automation = _automationRun.Automation;

			var templateData = new TicketPriorityChangedByAutomationTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUri,
				OldPriority = _priorityRepository.GetWithDeleted(ticketPriorityChanged.OldPriority.Id),
				NewPriority = _priorityRepository.GetWithDeleted(ticketPriorityChanged.NewPriority.Id),
				AutomationName = automation.Subject,
				TicketPriorityChangedEvent = (TicketPriorityChangedEvent)_ticketEventRepository.Get(ticketPriorityChanged
					.TicketPriorityChangedEventId)
			};

			// No acting user is excluded here, and the assignee is handled before the requester,
			// unlike in the by-user generator.
			if (ticket.Assignee is not null)
			{
				templateData.Watcher = ticket.Assignee;
				ProcessAdminOrAgent<TicketPriorityChangedByAutomationWatcherTemplate>(ticket.Assignee, templateData,
					NotificationType.PriorityChangedChangedByAutomation_Watcher);

				// The replacement is taken from the assignee's ongoing absence only when the unit
				// of work reports that it has access. Reading .Result blocks until that check
				// completes.
				if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
				{
					var replacementUser = ticket.Assignee.OngoingAbsence.ReplacementUser;
					templateData.Watcher = replacementUser;
					ProcessAdminOrAgent<TicketPriorityChangedByAutomationWatcherTemplate>(replacementUser, templateData,
						NotificationType.PriorityChangedChangedByAutomation_Watcher);
				}
			}

			// The requester and the watchers go through ProcessUser, while the assignee and the
			// replacement go through ProcessAdminOrAgent.
			templateData.Watcher = ticket.Requester;
			ProcessUser<TicketPriorityChangedByAutomationWatcherTemplate>(ticket.Requester, templateData,
				NotificationType.PriorityChangedChangedByAutomation_Watcher);

			// ToArray takes a snapshot of the watchers before any of them is processed.
			foreach (var watcher in _watcherService.Get(ticket).ToArray())
			{
				templateData.Watcher = watcher;
				ProcessUser<TicketPriorityChangedByAutomationWatcherTemplate>(watcher, templateData,
					NotificationType.PriorityChangedChangedByAutomation_Watcher);
			}
		}

		/// <summary>
		/// Attaches the run held in _automationRun and the stored event; no acting user is
		/// recorded.
		/// </summary>
		protected override void StoreNotification(User receiver, TicketPriorityChangedByAutomationTemplateData templateData,
			NotificationType notificationType)
		{
			var notification = new TicketPriorityChangedByAutomationNotification(notificationType,
				receiver,
				templateData.Ticket,
				_automationRun,
				templateData.TicketPriorityChangedEvent);

			_notificationRepository.Add(notification);
		}
	}
}
