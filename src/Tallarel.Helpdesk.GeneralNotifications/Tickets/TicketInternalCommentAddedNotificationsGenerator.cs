/*
 * Turns a TicketCommentAdded domain event for an internal comment into notifications for each
 * recipient. CreateNotifications loads the ticket and the stored comment event, then picks the
 * by-user or by-automation notification types from the event's origin. It fills one
 * TicketInternalCommentAddedTemplateData and hands it to ProcessAdminOrAgent for the requester,
 * the assignee, the assignee's replacement and each watcher, swapping its Watcher each time. The
 * StoreNotification override turns that template data into a TicketCommentAddedNotification and
 * adds it to the notification repository.
 */
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Notifications.Tickets;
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
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.Automations.AutomationRuns;
using Tallarel.Helpdesk.DomainModel.Automations;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketInternalCommentAddedNotificationsGenerator :
		ANotificationsGenerator<TicketInternalCommentAddedTemplateData>
	{
		private readonly INotificationRepository _notificationRepository;
		private readonly IAutomationRunRepository _automationRunRepository;

		private readonly TicketArticlePresenter _ticketArticlePresenter;
		private readonly TicketCommentPresenter _ticketCommentPresenter;

		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly ITicketRepository _ticketRepository;

		private readonly UrlGenerator _urlGenerator;
		private readonly IUserService _userService;

		private readonly IUnitOfWork _unitOfWork;
		private readonly IWatcherService _watcherService;

		public TicketInternalCommentAddedNotificationsGenerator(
			ITicketRepository ticketRepository,
			ITicketEventRepository ticketEventRepository,
			IWatcherService watcherService,
			TicketCommentPresenter ticketCommentPresenter,
			IHDEmailGenerator<TicketInternalCommentAddedTemplateData> emailGenerator,
			INotificationRepository notificationRepository,
			IAutomationRunRepository automationRunRepository,
			TicketArticlePresenter ticketArticlePresenter,
			IUserService userService,
			UrlGenerator urlGenerator,
			IUnitOfWork unitOfWork
		) : base(emailGenerator)
		{
			_ticketRepository = ticketRepository;
			_ticketEventRepository = ticketEventRepository;
			_watcherService = watcherService;

			_ticketCommentPresenter = ticketCommentPresenter;
			_notificationRepository = notificationRepository;
			_urlGenerator = urlGenerator;
			_unitOfWork = unitOfWork;
			_automationRunRepository = automationRunRepository;
			_ticketArticlePresenter = ticketArticlePresenter;
			_userService = userService;
		}

		public void CreateNotifications(TicketCommentAdded ticketCommentAdded)
		{
			// Only user and automation origins are accepted. Any other origin type throws an
			// ArgumentException<Origin> naming the type, before any repository is read.
			Require.IsTrue(
				ticketCommentAdded.Origin.Type is OriginType.User or OriginType.Automation,
				() => new ArgumentException<Origin>(string.Format("Invalid origin type: {0}", ticketCommentAdded.Origin.Type)));

			// If the ticket can no longer be found, the call returns quietly and no notifications
			// are created.
			if (!_ticketRepository.TryGet(ticketCommentAdded.TicketId, out var ticket))
			{
				return;
			}

			var ticketUri = _urlGenerator.GetTicketUri(ticket);

			// The comment id is used to load the stored event. The cast throws
			// InvalidCastException if the stored event is of another kind.
			var ticketCommentAddedEvent = (TicketCommentAddedEvent)_ticketEventRepository.Get(ticketCommentAdded.CommentId);

			AutomationRun automationRun = null;
			// These default to the by-user pair and are replaced only in the automation branch, so
			// a user origin keeps these values.
			var requesterType = NotificationType.TicketInternalCommentAddedByUser_Requester;
			var watcherType = NotificationType.TicketInternalCommentAddedByUser_Watcher;

			TicketInternalCommentAddedTemplateData templateData;
			User originUser;

			switch (ticketCommentAdded.Origin.Type)
			{
				case OriginType.User:
					// The author is read through the stored event's origin rather than the domain
					// event's, and the lookup includes deleted users. The author is then passed to
					// ExcludeUserFromNotifications before any recipient is processed.
					originUser = _userService.GetWithDeleted(ticketCommentAddedEvent.Origin.User.Id);
					ExcludeUserFromNotifications(originUser);
					break;
				case OriginType.Automation:
					// An automation origin without a run id throws NotSupportedException instead
					// of loading a run.
					automationRun = _automationRunRepository.Get(ticketCommentAdded.Origin.AutomationRunId ??
						throw new NotSupportedException());
					requesterType = NotificationType.TicketInternalCommentAddedByAutomation_Requester;
					watcherType = NotificationType.TicketInternalCommentAddedByAutomation_Watcher;
					break;
			}

			// AutomationName stays null for user origins, because automationRun is only set in the
			// automation branch. Articles is null, not an empty array, when the event has no
			// articles.
			templateData = new TicketInternalCommentAddedTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUri,
				AutomationName = automationRun?.Automation?.Subject,
				CurrentComment = _ticketCommentPresenter.PresentComment(ticketCommentAddedEvent),
				Articles = ticketCommentAddedEvent.Articles?.Select(_ticketArticlePresenter.PresentArticle).ToArray(),
				TicketCommentAddedEvent = ticketCommentAddedEvent
			};

			// One template object is reused for every recipient, and Watcher is overwritten just
			// before each call. For example, with requester R, assignee A, replacement B and
			// watchers W1 and W2, the calls run R, A, B, W1, W2, and each call sees its own
			// recipient in Watcher.
			templateData.Watcher = ticket.Requester;
			// The requester gets the requester type, while the assignee, the replacement and
			// the watchers get the watcher type.
			ProcessAdminOrAgent<TicketInternalCommentAddedWatcherTemplate>(ticket.Requester, templateData, requesterType);

			if (ticket.Assignee is not null)
			{
				templateData.Watcher = ticket.Assignee;
				ProcessAdminOrAgent<TicketInternalCommentAddedWatcherTemplate>(ticket.Assignee, templateData, watcherType);

				// The replacement comes from the assignee's ongoing absence and is used only when
				// the unit of work reports that it has access to the ticket. Reading .Result
				// blocks until that check completes.
				if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
				{
					var replacementUser = ticket.Assignee.OngoingAbsence.ReplacementUser;
					templateData.Watcher = replacementUser;
					ProcessAdminOrAgent<TicketInternalCommentAddedWatcherTemplate>(replacementUser, templateData, watcherType);
				}
			}

			// ToArray takes a snapshot of the watchers before any of them is processed.
			foreach (var watcher in _watcherService.Get(ticket).ToArray())
			{
				templateData.Watcher = watcher;
				ProcessAdminOrAgent<TicketInternalCommentAddedWatcherTemplate>(watcher, templateData, watcherType);
			}
		}

		/// <summary>
		/// Builds the stored notification for one receiver from the shared template data, using the
		/// notification type chosen in CreateNotifications.
		/// </summary>
		protected override void StoreNotification(User receiver, TicketInternalCommentAddedTemplateData templateData,
			NotificationType notificationType)
		{
			User commentAuthor = null;

			// The author is resolved only when the stored event carries a user. The id is taken
			// from the presented comment, and the lookup includes deleted users.
			if (templateData.TicketCommentAddedEvent.User is not null)
			{
				commentAuthor = _userService.GetWithDeleted(templateData.CurrentComment.User.Id);
			}

			// The event's Content is used when it is present; otherwise its ContentSearchPhrases
			// are used.
			var notification = new TicketCommentAddedNotification(notificationType,
				receiver,
				templateData.Ticket,
				commentAuthor,
				templateData.TicketCommentAddedEvent.Content ??
					templateData.TicketCommentAddedEvent.ContentSearchPhrases, true);

			_notificationRepository.Add(notification);
		}
	}
}
