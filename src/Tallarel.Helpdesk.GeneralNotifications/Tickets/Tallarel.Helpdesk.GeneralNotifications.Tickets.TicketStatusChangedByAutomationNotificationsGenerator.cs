/*
 * Builds and records notifications for a ticket status change made by an automation run.
 * CreateNotifications checks that the origin is an automation with a run id. It then loads the
 * ticket, the run and the status-change event into one template data object. It routes the
 * assignee, the assignee's replacement, the requester and each watcher through
 * NewStatus.NotifyByAutomation, whose callback passes the notification type to the base-class
 * Process methods. The automation run is kept in a field so the StoreNotification override can
 * attach it to each stored notification. CreateNotifications must therefore run before any
 * StoreNotification on the same instance.
 */
using System;
using Tallarel.Core.Domain.Query;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketStatusChanged;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.Exceptions;
using System.Linq;
using Require = Tallarel.Core.Domain.Require;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketStatusChangedByAutomationNotificationsGenerator : ANotificationsGenerator<TicketStatusChangedByAutomationTemplateData>
	{
		readonly IAutomationRunRepository _automationRunRepository;
		readonly INotificationRepository _notificationRepository;
		readonly ITicketEventRepository _ticketEventRepository;
		readonly ITicketRepository _ticketRepository;
		readonly UrlGenerator _urlGenerator;
		readonly Core.Domain.IUnitOfWork _unitOfWork;
		readonly IWatcherService _watcherService;
		/// <summary>
		/// Set in CreateNotifications and read in StoreNotification; it stays null until a run has
		/// been loaded, and a later call overwrites it.
		/// </summary>
		AutomationRun _automationRun;

		public TicketStatusChangedByAutomationNotificationsGenerator(
			ITicketRepository ticketRepository,
			ITicketEventRepository ticketEventRepository,
			IAutomationRunRepository automationRunRepository,
			IWatcherService watcherService,
			IHDEmailGenerator<TicketStatusChangedByAutomationTemplateData> emailGenerator,
			INotificationRepository notificationRepository,
			UrlGenerator urlGenerator,
			Core.Domain.IUnitOfWork unitOfWork)
			: base(emailGenerator)
		{
			_ticketRepository = ticketRepository;
			_ticketEventRepository = ticketEventRepository;
			_automationRunRepository = automationRunRepository;
			_watcherService = watcherService;
			_notificationRepository = notificationRepository;
			_urlGenerator = urlGenerator;
			_unitOfWork = unitOfWork;
		}

		public void CreateNotifications(TicketStatusChanged ticketStatusChanged)
		{

			Require.IsTrue(
				ticketStatusChanged.Origin.Type == OriginType.Automation,
				() => new ArgumentException<Origin>($"Invalid origin type: {ticketStatusChanged.Origin.Type}"));

			// This check is what makes the .Value read below safe.
			Require.IsTrue(
				ticketStatusChanged.Origin.AutomationRunId.HasValue,
				() => new ArgumentException<Origin>("AutomationRunId not provided"));

			// A missing ticket ends processing quietly, after the origin checks have already
			// passed.
			if (!_ticketRepository.TryGet(ticketStatusChanged.TicketId, out Ticket ticket))
			{
				return;
			}

			var ticketUrl = _urlGenerator.GetTicketUri(ticket);
			_automationRun = _automationRunRepository.Get(ticketStatusChanged.Origin.AutomationRunId.Value);
			Automation automation = _automationRun.Automation;

			var templateData = new TicketStatusChangedByAutomationTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUrl,
				OldTicketStatus = ticketStatusChanged.OldStatus,
				NewTicketStatus = ticketStatusChanged.NewStatus,
				AutomationName = automation.Subject,
				TicketStatusChangedEvent = (TicketStatusChangedEvent)_ticketEventRepository.Get(ticketStatusChanged.TicketStatusChangedEventId)
			};

			// The assignee and a replacement with access are handled before the requester here,
			// and each step sets Watcher on the shared templateData just before its callback.
			if (ticket.Assignee != null)
			{
				templateData.Watcher = ticket.Assignee;

				// The notification type nt comes from the new status through NotifyByAutomation,
				// not from this class.
				ticketStatusChanged.NewStatus.NotifyByAutomation(
					nt => ProcessAdminOrAgent<TicketStatusChangedByAutomationWatcherTemplate>(ticket.Assignee, templateData, nt));

				// The task result is blocked on synchronously; the replacement user is taken from
				// the assignee's ongoing absence.
				if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
				{
					User assigneeReplacement = ticket.Assignee.OngoingAbsence.ReplacementUser;
					templateData.Watcher = assigneeReplacement;
					ticketStatusChanged.NewStatus.NotifyByAutomation(
						nt => ProcessAdminOrAgent<TicketStatusChangedByAutomationWatcherTemplate>(assigneeReplacement, templateData, nt));
				}
			}

			templateData.Watcher = ticket.Requester;
			ticketStatusChanged.NewStatus.NotifyByAutomation(
				nt => ProcessUser<TicketStatusChangedByAutomationWatcherTemplate>(ticket.Requester, templateData, nt));

			// The watcher list is copied to an array before iterating, and each watcher gets its
			// own Watcher value and callback.
			foreach (User watcher in _watcherService.Get(ticket).ToArray())
			{
				templateData.Watcher = watcher;
				ticketStatusChanged.NewStatus.NotifyByAutomation(
					nt => ProcessUser<TicketStatusChangedByAutomationWatcherTemplate>(watcher, templateData, nt));
			}
		}

		protected override void StoreNotification(
			User receiver,
			TicketStatusChangedByAutomationTemplateData templateData,
			NotificationType notificationType)
		{
			// The run stored by CreateNotifications is attached here, along with the old and new
			// statuses from the template data.
			var notification = new TicketStatusChangedByAutomationNotification(notificationType, receiver, templateData.Ticket, _automationRun,
				templateData.OldTicketStatus, templateData.NewTicketStatus
			);

			_notificationRepository.Add(notification);
		}
	}
}
