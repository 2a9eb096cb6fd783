/*
 * Creates notifications when a user changes a ticket's priority. CreateNotifications rejects
 * origins that are not users, then loads the ticket, both priorities, the acting user and the
 * stored event into a TicketPriorityChangedByUserTemplateData. It excludes the acting user, then
 * passes the same object, with a new Watcher each time, to the requester, the assignee, the
 * assignee's replacement and each watcher. StoreNotification records a
 * TicketPriorityChangedByUserNotification that carries the acting user from the template data.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.DomainModel;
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
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketPriorityChangedByUserNotificationsGenerator :
		ANotificationsGenerator<TicketPriorityChangedByUserTemplateData>
	{
		private readonly INotificationRepository _notificationRepository;

		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly IPriorityRepositoryWithDeleted _priorityRepository;
		private readonly ITicketRepository _ticketRepository;

		private readonly UrlGenerator _urlGenerator;

		private readonly IUnitOfWork _unitOfWork;
		private readonly IUserService _userService;
		private readonly IWatcherService _watcherService;

		public TicketPriorityChangedByUserNotificationsGenerator(
			ITicketRepository ticketRepository,
			ITicketEventRepository ticketEventRepository,
			IUserService userService,
			IWatcherService watcherService,
			IHDEmailGenerator<TicketPriorityChangedByUserTemplateData> emailGenerator,
			INotificationRepository notificationRepository,
			UrlGenerator urlGenerator,
			IUnitOfWork unitOfWork,
			IPriorityRepositoryWithDeleted priorityRepository
		) : base(emailGenerator)
		{
			_ticketRepository = ticketRepository;
			_ticketEventRepository = ticketEventRepository;
			_userService = userService;
			_watcherService = watcherService;
			_notificationRepository = notificationRepository;
			_urlGenerator = urlGenerator;

			_unitOfWork = unitOfWork;
			_priorityRepository = priorityRepository;
		}

		public void CreateNotifications(TicketPriorityChanged ticketPriorityChanged)
		{
			// Only a user origin is accepted; any other type throws an ArgumentException<Origin>
			// naming it.
			Require.IsTrue(
				ticketPriorityChanged.Origin.Type is OriginType.User,
				() => new ArgumentException<Origin>(string.Format("Invalid origin type: {0}", ticketPriorityChanged.Origin.Type)));

			// If the ticket is missing, the method returns without creating notifications.
			if (!_ticketRepository.TryGet(ticketPriorityChanged.TicketId, out var ticket))
			{
				return;
			}

			var ticketUri = _urlGenerator.GetTicketUri(ticket);

			var templateData = new TicketPriorityChangedByUserTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUri,
				OldPriority = _priorityRepository.GetWithDeleted(ticketPriorityChanged.OldPriority.Id),
				NewPriority = _priorityRepository.GetWithDeleted(ticketPriorityChanged.NewPriority.Id),
				OriginUser = _userService.GetUsersWithDeleted().Single(u => u.Id == ticketPriorityChanged.Origin.User.Id),
				TicketPriorityChangedEvent = (TicketPriorityChangedEvent)
					_ticketEventRepository.Get(ticketPriorityChanged.TicketPriorityChangedEventId)
			};

			// Called before any recipient is processed, so the exclusion is already in place for
			// every call below.
			ExcludeUserFromNotifications(templateData.OriginUser);

			// The order is requester, assignee, replacement, then watchers. Watcher is overwritten
			// each time and then passed itself as the recipient.
			templateData.Watcher = ticket.Requester;
			ProcessUser<TicketPriorityChangedByUserWatcherTemplate>(templateData.Watcher, templateData,
				NotificationType.PriorityChangedChangedByUser_Watcher);

			if (ticket.Assignee is not null)
			{
				templateData.Watcher = ticket.Assignee;
				ProcessAdminOrAgent<TicketPriorityChangedByUserWatcherTemplate>(templateData.Watcher, templateData,
					NotificationType.PriorityChangedChangedByUser_Watcher);

				// The replacement comes from the assignee's ongoing absence and is used only when
				// the unit of work reports that it has access. Reading .Result blocks until that
				// check completes.
				if (_unitOfWork.HasReplacementUserAccessTo(ticket).Result)
				{
					var replacementUser = ticket.Assignee.OngoingAbsence.ReplacementUser;
					templateData.Watcher = replacementUser;
					ProcessAdminOrAgent<TicketPriorityChangedByUserWatcherTemplate>(templateData.Watcher, templateData,
						NotificationType.PriorityChangedChangedByUser_Watcher);
				}
			}

			// ToArray snapshots the watchers. Like the requester, they go through ProcessUser
			// rather than ProcessAdminOrAgent.
			foreach (var watcher in _watcherService.Get(ticket).ToArray())
			{
				templateData.Watcher = watcher;
				ProcessUser<TicketPriorityChangedByUserWatcherTemplate>(templateData.Watcher, templateData,
					NotificationType.PriorityChangedChangedByUser_Watcher);
			}
		}

		/// <summary>
		/// Unlike the automation generator, this needs no instance state, because the acting user
		/// travels in the template data.
		/// </summary>
		protected override void StoreNotification(User receiver, TicketPriorityChangedByUserTemplateData templateData,
			NotificationType notificationType)
		{
			var notification = new TicketPriorityChangedByUserNotification(notificationType,
				receiver,
				templateData.Ticket,
				templateData.OriginUser,
				templateData.TicketPriorityChangedEvent);

			_notificationRepository.Add(notification);
		}
	}
}
