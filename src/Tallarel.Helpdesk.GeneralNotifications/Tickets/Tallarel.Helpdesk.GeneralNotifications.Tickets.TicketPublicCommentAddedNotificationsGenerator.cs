/*
 * Builds and records notifications for a public comment added to a ticket by a user or an
 * automation. CreateNotifications loads the ticket and the comment event and picks the
 * notification types from the origin. It then fills one template data object and hands it to the
 * base-class Process methods for the requester, the assignee, the assignee's replacement and each
 * watcher. The same object is reused for every recipient, with only Watcher reset before each
 * call. The StoreNotification override turns one recipient into a TicketCommentAddedNotification
 * and adds it to the notification repository.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain.Query;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCommentAdded;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.Exceptions;
using Require = Tallarel.Core.Domain.Require;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketPublicCommentAddedNotificationsGenerator : ANotificationsGenerator<TicketPublicCommentAddedTemplateData>
	{
		readonly INotificationRepository _notificationRepository;
		readonly IAutomationRunRepository _automationRunRepository;
		readonly TicketArticlePresenter _ticketArticlePresenter;
		readonly TicketAttachmentPresenter _ticketAttachmentPresenter;
		readonly TicketCommentPresenter _ticketCommentPresenter;
		readonly ITicketEventRepository _ticketEventRepository;
		readonly ITicketRepository _ticketRepository;
		readonly UrlGenerator _urlGenerator;
		readonly IUserService _userService;
		readonly Core.Domain.IUnitOfWork _unitOfWork;
		readonly IWatcherService _watcherService;

		public TicketPublicCommentAddedNotificationsGenerator(
			ITicketRepository ticketRepository,
			ITicketEventRepository ticketEventRepository,
			IWatcherService watcherService,
			IHDEmailGenerator<TicketPublicCommentAddedTemplateData> emailGenerator,
			TicketCommentPresenter ticketCommentPresenter,
			TicketAttachmentPresenter ticketAttachmentPresenter,
			INotificationRepository notificationRepository,
			IAutomationRunRepository automationRunRepository,
			TicketArticlePresenter ticketArticlePresenter,
			IUserService userService,
			UrlGenerator urlGenerator,
			Core.Domain.IUnitOfWork unitOfWork)
			: base(emailGenerator)
		{
			_ticketRepository = ticketRepository;
			_ticketEventRepository = ticketEventRepository;
			_watcherService = watcherService;
			_ticketCommentPresenter = ticketCommentPresenter;
			_ticketAttachmentPresenter = ticketAttachmentPresenter;
			_notificationRepository = notificationRepository;
			_urlGenerator = urlGenerator;
			_unitOfWork = unitOfWork;
			_automationRunRepository = automationRunRepository;
			_ticketArticlePresenter = ticketArticlePresenter;
			_userService = userService;
		}

		public void CreateNotifications(TicketCommentAdded ticketCommentAdded)
		{
			// Only user and automation origins are accepted, so the switch below needs no default
			// branch; any other origin throws before the ticket is loaded.
			Require.IsTrue(
				ticketCommentAdded.Origin.Type == OriginType.User || ticketCommentAdded.Origin.Type == OriginType.Automation,
				() => new ArgumentException<Origin>($"Invalid origin type: {ticketCommentAdded.Origin.Type}"));

			// A ticket that cannot be found ends the method silently, so no notification is
			// produced.
			if (!_ticketRepository.TryGet(ticketCommentAdded.TicketId, out Ticket ticket))
			{
				return;
			}

			var ticketUrl = _urlGenerator.GetTicketUri(ticket);
			var ticketCommentAddedEvent = (TicketCommentAddedEvent)_ticketEventRepository.Get(ticketCommentAdded.CommentId);
			AutomationRun automationRun = null;
			// User-origin types are the defaults and are replaced only in the automation branch.
			var notificationTypeForRequester = NotificationType.TicketPublicCommentAddedByUser_Requester;
			var notificationTypeForWatchers = NotificationType.TicketPublicCommentAddedByUser_Watcher;
			switch (ticketCommentAdded.Origin.Type)
			{
				case OriginType.User:
					var ticketCommentCreator = _userService.GetWithDeleted(ticketCommentAddedEvent.Origin.User.Id);
					// The user who wrote the comment is handed to the base-class exclusion, so the
					// author is not notified of their own comment.
					ExcludeUserFromNotifications(ticketCommentCreator);
					break;

				case OriginType.Automation:
					// An automation origin without an AutomationRunId throws NotSupportedException
					// instead of looking up a run.
					automationRun = _automationRunRepository.Get(ticketCommentAdded.Origin.AutomationRunId ?? throw new nVision.Web.Exceptions.NotSupportedException());
					notificationTypeForRequester = NotificationType.TicketPublicCommentAddedByAutomation_Requester;
					notificationTypeForWatchers = NotificationType.TicketPublicCommentAddedByAutomation_Watcher;
					break;
			}

			var templateData = new TicketPublicCommentAddedTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUrl,
				AutomationName = automationRun?.Automation?.Subject,
				CurrentComment = _ticketCommentPresenter.PresentComment(ticketCommentAddedEvent),
				Articles = ticketCommentAddedEvent.Articles?.Select(_ticketArticlePresenter.PresentArticle).ToArray(),
				Attachments = (ticketCommentAddedEvent.Attachments ?? Enumerable.Empty<DomainModel.Files.File>()).OrderBy(f => f.Order)
					.Select(_ticketAttachmentPresenter.PresentAttachment).ToArray(),
				PreviousComments = ticket.Events.OfType<TicketCommentAddedEvent>()
					.Where(c => c.IsInternal.HasValue && !c.IsInternal.Value)
					.Where(c => c.CreationDate <= ticketCommentAddedEvent.CreationDate)
					.Where(c => c.Id != ticketCommentAddedEvent.Id)
					.OrderByDescending(c => c.CreationDate)
					.Select(_ticketCommentPresenter.PresentComment)
					.ToArray(),
				TicketCommentAddedEvent = ticketCommentAddedEvent
			};

			// Watcher must be set before each Process call because the single templateData
			// instance is shared by all recipients.
			templateData.Watcher = ticket.Requester;
			// The requester gets the requester type, while the assignee, replacement and
			// watchers get the watcher type.
			ProcessUser<TicketPublicCommentAddedWatcherTemplate>(ticket.Requester, templateData, notificationTypeForRequester);

			if (ticket.Assignee != null)
			{
				templateData.Watcher = ticket.Assignee;
				ProcessAdminOrAgent<TicketPublicCommentAddedWatcherTemplate>(ticket.Assignee, templateData, notificationTypeForWatchers);

				// The task result is awaited synchronously; the replacement is notified only when
				// it has access to the ticket.
				if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
				{
					User assigneeReplacement = ticket.Assignee.OngoingAbsence.ReplacementUser;
					templateData.Watcher = assigneeReplacement;
					ProcessAdminOrAgent<TicketPublicCommentAddedWatcherTemplate>(assigneeReplacement, templateData, notificationTypeForWatchers);
				}
			}

			// The watcher list is copied to an array before iterating.
			foreach (User watcher in _watcherService.Get(ticket).ToArray())
			{
				templateData.Watcher = watcher;
				ProcessUser<TicketPublicCommentAddedWatcherTemplate>(watcher, templateData, notificationTypeForWatchers);
			}
		}

		protected override void StoreNotification(
			User receiver,
			TicketPublicCommentAddedTemplateData templateData,
			NotificationType notificationType)
		{
			User ticketCommentCreator = null;
			// The creator stays null when the event has no user, and is otherwise loaded including
			// deleted users.
			if (templateData.TicketCommentAddedEvent.User != null)
			{
				ticketCommentCreator = _userService.GetWithDeleted(templateData.CurrentComment.User.Id);
			}

			var notification = new TicketCommentAddedNotification(
				notificationType,
				receiver,
				templateData.Ticket,
				ticketCommentCreator,
				templateData.TicketCommentAddedEvent.Content ?? templateData.TicketCommentAddedEvent.ContentSearchPhrases, false);

			_notificationRepository.Add(notification);
		}
	}
}
