/*
 * Turns a TicketAdded domain event into ticket-created notifications. CreateNotifications gathers
 * the ticket, the creation event and the involved users into one TicketCreatedTemplateData. For
 * mail-sourced tickets it emails only the creator. Otherwise it hands the assignee, the assignee's
 * replacement and the requester to the base class's ProcessAdminOrAgent and ProcessUser.
 * StoreNotification builds a TicketCreatedNotification from that same template data.
 */
using System;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCreated;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Query.TicketVisibilitySettings;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.GeneralNotifications.Tickets
{
	public class TicketCreatedNotificationsGenerator :
		ANotificationsGenerator<TicketCreatedTemplateData>
	{
		private readonly INotificationRepository _notificationRepository;
		private readonly ITicketEventRepository _ticketEventRepository;
		private readonly ITicketRepository _ticketRepository;
		private readonly UrlGenerator _urlGenerator;
		private readonly IUserService _userService;
		private readonly IUnitOfWork _unitOfWork;

		public TicketCreatedNotificationsGenerator(
			ITicketRepository ticketRepository,
			IUserService userService,
			ITicketEventRepository ticketEventRepository,
			IHDEmailGenerator<TicketCreatedTemplateData> emailGenerator,
			INotificationRepository notificationRepository,
			UrlGenerator urlGenerator,
			IUnitOfWork unitOfWork)
			: base(emailGenerator)
		{
			_ticketRepository = ticketRepository;
			_userService = userService;
			_ticketEventRepository = ticketEventRepository;
			_notificationRepository = notificationRepository;
			_urlGenerator = urlGenerator;
			_unitOfWork = unitOfWork;
		}

		/// <summary>
		/// Returns without notifying anyone when the ticket no longer resolves or was raised by an
		/// approval flow. TicketCreatorId and TicketRequesterId are read with .Value, so a null in
		/// either throws InvalidOperationException. Only the assignee id may be absent.
		/// </summary>
		public void CreateNotifications(TicketAdded ticketAdded)
		{
			if (!_ticketRepository.TryGet(ticketAdded.TicketId, out var ticket))
			{
				return;
			}

			if (ticketAdded.Origin.Type == OriginType.ApprovalFlow)
			{
				return;
			}

			// The explicit cast throws InvalidCastException if the event stored under this id is
			// not a TicketCreatedEvent.
			var ticketCreatedEvent = (TicketCreatedEvent) _ticketEventRepository.Get(ticketAdded.TicketCreatedEventId);

			var ticketUrl = _urlGenerator.GetTicketUri(ticket);

			var templateData = new TicketCreatedTemplateData
			{
				Ticket = ticket,
				TicketUrl = ticketUrl,
				Creator = _userService.Get(ticketAdded.TicketCreatorId.Value),
				Requester = _userService.GetWithDeleted(ticketAdded.TicketRequesterId.Value),
				TicketCreatedEvent = ticketCreatedEvent,
			};

			if (ticketAdded.TicketAssigeeId != null)
			{
				templateData.Assignee = _userService.GetWithDeleted(ticketAdded.TicketAssigeeId.Value);
			}

			// Mail-sourced tickets stop here. Only the creator is emailed, no user is excluded,
			// and the assignee and requester produce nothing.
			if (ticket.Source == TicketSource.Mail)
			{
				SendEmailNotificationToCreator(templateData);

				return;
			}

			// Runs before every ProcessAdminOrAgent and ProcessUser call below, so the creator is
			// registered before any receiver is handled.
			ExcludeUserFromNotifications(templateData.Creator);

			// ---------------------------------------------------------------------------------
			// ASSIGNEE NOTIFICATIONS
			// ---------------------------------------------------------------------------------
			if (templateData.Assignee != null)
			{
				ProcessAdminOrAgent<TicketCreatedAssigneeTemplate>(templateData.Assignee, templateData);

				// Result blocks until the async access check finishes. The replacement gets the
				// replacement template but is tagged TicketCreated_Assignee, so its stored
				// notification carries the assignee type. The first call passes no type.
				if (_unitOfWork.HasReplacementUserAccessTo(templateData.Assignee, ticket).Result)
				{
					var employeeReplacement = templateData.Assignee.OngoingAbsence.ReplacementUser;
					ProcessAdminOrAgent<TicketCreatedAssigneeReplacementTemplate>(employeeReplacement, templateData, NotificationType.TicketCreated_Assignee);
				}
			}

			// ---------------------------------------------------------------------------------
			// REQUESTER NOTIFICATION
			// ---------------------------------------------------------------------------------
			if (templateData.Creator.Id != templateData.Requester.Id)
			{
				// Reached only when creator and requester differ. For example, an agent with id 7
				// logging a ticket for requester 5 makes requester 5 a receiver, while a
				// self-created ticket skips this.
				ProcessUser<TicketCreatedRequesterTemplate>(templateData.Requester, templateData);
			}
		}

		/// <summary>
		/// Copies ticket, assignee, requester and creator into the notification. Assignee stays
		/// null when the event named no assignee.
		/// </summary>
		protected override void StoreNotification(
			User receiver,
			TicketCreatedTemplateData templateData,
			NotificationType notificationType)
		{
			var notification = new Helpdesk.DomainModel.Notifications.Tickets.TicketCreatedNotification(
				notificationType,
				receiver,
				templateData.Ticket,
				templateData.Assignee,
				templateData.Requester,
				templateData.Creator);
			_notificationRepository.Add(notification);
		}

		/// <summary>
		/// Returns silently when HasValidEmail rejects the creator. Otherwise it sets the creator
		/// as Receiver and sends the via-email template straight to the email generator instead of
		/// going through ProcessUser.
		/// </summary>
		private void SendEmailNotificationToCreator(TicketCreatedTemplateData templateData)
		{
			if (!HasValidEmail(templateData.Creator))
			{
				return;
			}

			templateData.Receiver = templateData.Creator;
			_emailGenerator.Process<TicketCreatedViaEmailRequesterTemplate>(templateData, NotificationType.TicketCreatedViaEmail_Creator);
		}
	}
}
