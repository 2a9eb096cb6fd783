/*
 * Turns a TicketSubjectChanged event raised by an automation into notifications for the assignee,
 * the assignee's replacement, the requester and each watcher. CreateNotifications builds one
 * TicketSubjectChangedByAutomationTemplateData and reassigns its Watcher before every
 * ProcessAdminOrAgent or ProcessUser call. It also caches the loaded AutomationRun in a field.
 * StoreNotification reads that field along with the template data, so it depends on
 * CreateNotifications having loaded a run on the same instance first.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketSubjectChanged;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketSubjectChangedByAutomationNotificationsGenerator :
		ANotificationsGenerator<TicketSubjectChangedByAutomationTemplateData>
	{
		private readonly IAutomationRunRepository _automationRunRepository;
		private readonly INotificationRepository _notificationRepository;
		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly ITicketRepository _ticketRepository;
		private readonly UrlGenerator _urlGenerator;
		private readonly IUnitOfWork _unitOfWork;
		private readonly IWatcherService _watcherService;

		/// <summary>
		/// Set on each CreateNotifications call and read by StoreNotification, whose parameters
		/// carry no run. It holds the last run loaded, so StoreNotification sees the run of
		/// whichever event this instance handled most recently.
		/// </summary>
		private AutomationRun _automationRun;

		public TicketSubjectChangedByAutomationNotificationsGenerator(
			ITicketRepository ticketRepository,
			ITicketEventRepository ticketEventRepository,
			IAutomationRunRepository automationRunRepository,
			IWatcherService watcherService,
			IHDEmailGenerator<TicketSubjectChangedByAutomationTemplateData> emailGenerator,
			INotificationRepository notificationRepository,
			UrlGenerator urlGenerator,
			IUnitOfWork unitOfWork)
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

		public void CreateNotifications(TicketSubjectChanged ticketSubjectChanged)
		{
			// The origin must be Automation and carry an AutomationRunId, otherwise
			// ArgumentException<Origin> is thrown before anything is loaded. The ! on
			// AutomationRunId below relies on the second check.
			Require.IsTrue<ArgumentException<Origin>>(ticketSubjectChanged.Origin.Type == OriginType.Automation,
				() => new ArgumentException<Origin>(string.Format("Invalid origin type: {0}", ticketSubjectChanged.Origin.Type)));
			Require.IsTrue(ticketSubjectChanged.Origin.AutomationRunId != null, () => new ArgumentException<Origin>($"{nameof(ticketSubjectChanged.Origin.AutomationRunId)} not provided"));

			// A ticket that no longer resolves ends the call silently, but only after both origin
			// checks have passed.
			if (!_ticketRepository.TryGet(ticketSubjectChanged.TicketId, out var ticket))
			{
				return;
			}

			var ticketUrl = _urlGenerator.GetTicketUri(ticket);

			// The automation's Subject becomes AutomationName in the template data.
			_automationRun = _automationRunRepository.Get(ticketSubjectChanged.Origin.AutomationRunId!.Value);
			var automation = _automationRun.Automation;

			var templateData = new TicketSubjectChangedByAutomationTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUrl,
				OldSubject = ticketSubjectChanged.OldSubject,
				NewSubject = ticketSubjectChanged.NewSubject,
				AutomationName = automation.Subject,
				TicketSubjectChangedEvent = (TicketSubjectChangedEvent) _ticketEventRepository.Get(ticketSubjectChanged.TicketSubjectChangedEventId),
			};

			// ---------------------------------------------------------------------------------
			// ASSIGNEE NOTIFICATIONS
			// ---------------------------------------------------------------------------------
			if (ticket.Assignee != null)
			{
				// One template data object is shared by every receiver, so Watcher is set before
				// each call. Without this, the previous receiver's value would stay in it.
				templateData.Watcher = ticket.Assignee;
				ProcessAdminOrAgent<TicketSubjectChangedByAutomationWatcherTemplate>(ticket.Assignee, templateData, NotificationType.SubjectChangedChangedByAutomation_Watcher);

				// if it has replacement - assignee is out of office
				if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
				{
					// Reached when HasReplacementUserAccessTo(ticket), awaited synchronously
					// through Result, reports true. The replacement gets the same template and
					// notification type as the assignee.
					var replacement = ticket.Assignee.OngoingAbsence.ReplacementUser;
					templateData.Watcher = replacement;
					ProcessAdminOrAgent<TicketSubjectChangedByAutomationWatcherTemplate>(replacement, templateData, NotificationType.SubjectChangedChangedByAutomation_Watcher);
				}
			}

			// ---------------------------------------------------------------------------------
			// REQUESTER NOTIFICATION
			// ---------------------------------------------------------------------------------
			templateData.Watcher = ticket.Requester;
			// The requester is processed without a null check, so ticket.Requester must be set. No
			// ExcludeUserFromNotifications call precedes any receiver here, unlike the by-user
			// generator.
			ProcessUser<TicketSubjectChangedByAutomationWatcherTemplate>(ticket.Requester, templateData, NotificationType.SubjectChangedChangedByAutomation_Watcher);

			// ---------------------------------------------------------------------------------
			// WATCHERS NOTIFICATION
			// ---------------------------------------------------------------------------------
			var watchers = _watcherService.Get(ticket).ToArray();
			// Watchers are copied to an array first. Each one replaces Watcher in turn and gets
			// the same template and type as the requester. An empty watcher list adds nothing.
			foreach (var watcher in watchers)
			{
				templateData.Watcher = watcher;
				ProcessUser<TicketSubjectChangedByAutomationWatcherTemplate>(watcher, templateData, NotificationType.SubjectChangedChangedByAutomation_Watcher);
			}
		}

		protected override void StoreNotification(
			User receiver,
			TicketSubjectChangedByAutomationTemplateData templateData,
			NotificationType notificationType)
		{
			// Combines receiver and ticket with the cached _automationRun and the subject-changed
			// event. The old and new subject strings are not passed to the notification.
			var notification = new Helpdesk.DomainModel.Notifications.Tickets.TicketSubjectChangedByAutomationNotification(
				notificationType,
				receiver,
				templateData.Ticket,
				_automationRun,
				templateData.TicketSubjectChangedEvent);
			_notificationRepository.Add(notification);
		}
	}
}
