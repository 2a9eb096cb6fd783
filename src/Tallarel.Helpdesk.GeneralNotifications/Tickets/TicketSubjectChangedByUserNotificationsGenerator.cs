/*
 * Turns a TicketSubjectChanged event made by a user into notifications for the requester, the
 * assignee, the assignee's replacement and each watcher. CreateNotifications resolves the user who
 * made the change and passes it to ExcludeUserFromNotifications. It then builds one
 * TicketSubjectChangedByUserTemplateData and reassigns its Watcher before every ProcessUser or
 * ProcessAdminOrAgent call. StoreNotification turns the receiver and template data into a
 * TicketSubjectChangedByUserNotification.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketSubjectChanged;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketSubjectChangedByUserNotificationsGenerator :
		ANotificationsGenerator<TicketSubjectChangedByUserTemplateData>
	{
		private readonly INotificationRepository _notificationRepository;
		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly ITicketRepository _ticketRepository;
		private readonly UrlGenerator _urlGenerator;
		private readonly IUnitOfWork _unitOfWork;
		private readonly IUserService _userService;
		private readonly IWatcherService _watcherService;

		public TicketSubjectChangedByUserNotificationsGenerator(
			ITicketRepository ticketRepository,
			ITicketEventRepository ticketEventRepository,
			IUserService userService,
			IWatcherService watcherService,
			IHDEmailGenerator<TicketSubjectChangedByUserTemplateData> emailGenerator,
			INotificationRepository notificationRepository,
			UrlGenerator urlGenerator,
			IUnitOfWork unitOfWork)
			: base(emailGenerator)
		{
			_ticketRepository = ticketRepository;
			_ticketEventRepository = ticketEventRepository;
			_userService = userService;
			_watcherService = watcherService;
			_notificationRepository = notificationRepository;
			_urlGenerator = urlGenerator;
			_unitOfWork = unitOfWork;
		}

		public void CreateNotifications(TicketSubjectChanged ticketStatusChanged)
		{
			// Throws ArgumentException<Origin> unless the origin is User. There is no separate
			// check on Origin.User, yet the ! in the OriginUser lookup assumes it is set.
			Require.IsTrue<ArgumentException<Origin>>(ticketStatusChanged.Origin.Type == OriginType.User,
				() => new ArgumentException<Origin>(string.Format("Invalid origin type: {0}", ticketStatusChanged.Origin.Type)));

			// Returns silently when the ticket id no longer resolves.
			if (!_ticketRepository.TryGet(ticketStatusChanged.TicketId, out var ticket))
			{
				return;
			}

			var ticketUrl = _urlGenerator.GetTicketUri(ticket);

			// For OriginUser, Single throws InvalidOperationException when zero or several users
			// in GetUsersWithDeleted match the origin id. The event cast throws
			// InvalidCastException if the stored event is of another type.
			var templateData = new TicketSubjectChangedByUserTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUrl,
				OldSubject = ticketStatusChanged.OldSubject,
				NewSubject = ticketStatusChanged.NewSubject,
				OriginUser = _userService.GetUsersWithDeleted().Single(u => u.Id == ticketStatusChanged.Origin.User!.Id),
				TicketSubjectChangedEvent = (TicketSubjectChangedEvent) _ticketEventRepository.Get(ticketStatusChanged.TicketSubjectChangedEventId)
			};

			// Called before any ProcessUser or ProcessAdminOrAgent call, so the changing user is
			// registered before the requester, assignee and watchers are handled.
			ExcludeUserFromNotifications(templateData.OriginUser);

			// ---------------------------------------------------------------------------------
			// REQUESTER NOTIFICATION
			// ---------------------------------------------------------------------------------
			templateData.Watcher = ticket.Requester;
			// Here the requester comes before the assignee, the reverse of the automation
			// generator. Watcher is reset before each call because all receivers share one
			// template data object.
			ProcessUser<TicketSubjectChangedByUserWatcherTemplate>(templateData.Watcher, templateData, NotificationType.SubjectChangedChangedByUser_Watcher);

			// ---------------------------------------------------------------------------------
			// ASSIGNEE NOTIFICATION
			// ---------------------------------------------------------------------------------
			if (ticket.Assignee != null)
			{
				templateData.Watcher = ticket.Assignee;
				ProcessAdminOrAgent<TicketSubjectChangedByUserWatcherTemplate>(templateData.Watcher, templateData, NotificationType.SubjectChangedChangedByUser_Watcher);

				// if it has replacement - assignee is out of office
				if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
				{
					// When HasReplacementUserAccessTo(ticket).Result reports true, the replacement
					// is taken from the assignee's ongoing absence. It gets the same template and
					// notification type as the assignee.
					var replacement = ticket.Assignee.OngoingAbsence.ReplacementUser;
					templateData.Watcher = replacement;
					ProcessAdminOrAgent<TicketSubjectChangedByUserWatcherTemplate>(templateData.Watcher, templateData, NotificationType.SubjectChangedChangedByUser_Watcher);
				}
			}

			// ---------------------------------------------------------------------------------
			// WATCHERS NOTIFICATION
			// ---------------------------------------------------------------------------------
			var watchers = _watcherService.Get(ticket).ToArray();
			// Each watcher from the array becomes Watcher in turn. Nothing is sent when the ticket
			// has no watchers.
			foreach (var watcher in watchers)
			{
				templateData.Watcher = watcher;
				ProcessUser<TicketSubjectChangedByUserWatcherTemplate>(templateData.Watcher, templateData, NotificationType.SubjectChangedChangedByUser_Watcher);
			}
		}

		protected override void StoreNotification(
			User receiver,
			TicketSubjectChangedByUserTemplateData templateData,
			NotificationType notificationType)
		{
			// Stores the origin user and the subject-changed event with receiver and ticket. No
			// assignee, automation run or subject strings go into this notification.
			var notification = new DomainModel.Notifications.Tickets.TicketSubjectChangedByUserNotification(
				notificationType,
				receiver,
				templateData.Ticket,
				templateData.OriginUser,
				templateData.TicketSubjectChangedEvent);
			_notificationRepository.Add(notification);
		}
	}
}
