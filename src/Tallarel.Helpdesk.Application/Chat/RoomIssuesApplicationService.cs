/*
 * Drives the issue steps of a complaint room (open, reopen, resolve, close) and keeps the linked
 * helpdesk ticket and bus listeners in step. Each method loads the room or the issue's creating
 * event, requires a ComplaintRoom and checks the current user. It then lets the room record the
 * step as a new event. For reopen, resolve and close, a ticket not yet Closed then gets its status
 * changed through the ticket update service. Each step that goes ahead is announced on the event
 * bus as MessageAddedToRoom with the current origin. The room call comes before the ticket update
 * because the ticket's dates are taken from the new event's creation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Tickets;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;
using NotSupportedException = Tallarel.nVision.Web.Exceptions.NotSupportedException;

namespace Tallarel.Helpdesk.Application.Chat
{
	public class RoomIssuesApplicationService
	{
		private readonly ITicketAddingService _ticketAddingService;
		private readonly IOriginContext _originContext;
		private readonly IFileRepository _fileRepository;
		private readonly IRoomRepository _roomRepository;
		private readonly IRoomEventRepository _repository;
		private readonly ITicketUpdateService _ticketUpdateService;
		private readonly IEventBus _eventBus;

		public RoomIssuesApplicationService(ITicketAddingService ticketAddingService,
			IRoomRepository roomRepository,
			IFileRepository fileRepository,
			IOriginContext originContext,
			IRoomEventRepository repository,
			ITicketUpdateService ticketUpdateService,
			IEventBus eventBus)
		{
			_ticketAddingService = ticketAddingService;
			_roomRepository = roomRepository;
			_fileRepository = fileRepository;
			_originContext = originContext;
			_repository = repository;
			_ticketUpdateService = ticketUpdateService;
			_eventBus = eventBus;
		}

		/// <summary>
		/// The complainant raises an issue in the room: a ticket is created from the message and
		/// its attachments (file ids), and the room opens the issue on it.
		/// </summary>
		public IssueCreatedEvent CreateIssueEvent(Guid roomId, string content, IEnumerable<string> attachments)
		{
			var complaintRoom = _roomRepository.Get(roomId) as ComplaintRoom;
			// Any other room type, or no room at all, fails with NotSupportedException before the
			// user is checked.
			Require.IsTrue(complaintRoom != null, () => new NotSupportedException());
			User user = _originContext.CurrentUser();
			// Only the room's complainant may raise an issue.
			Require.IsTrue(complaintRoom.Complainant.Id == user.Id, () => new ForbiddenException());

			// A null attachment list counts as none. Each id must be a Guid string, since new Guid
			// throws FormatException otherwise. The list is built once, so the ticket and the room
			// get the same files.
			var files = (attachments ?? Enumerable.Empty<string>()).Select(id => _fileRepository.Get(new Guid(id))).ToList();
			Ticket ticket = _ticketAddingService.CreateIssueTicket(content, files, complaintRoom.Complainant);
			// The ticket is created first so the room's issue event can refer to it.
			IssueCreatedEvent issue = complaintRoom.OpenIssue(content, files, ticket);

			_eventBus.Trigger(new MessageAddedToRoom(issue, _originContext.Origin));
			return issue;
		}

		public IssueReopenEvent ReopenIssueEvent(Guid issueEventId)
		{
			var issueCreatedEvent = _repository.Get(issueEventId) as IssueCreatedEvent;
			Require.IsTrue(issueCreatedEvent != null, () => new NotFoundException<IssueCreatedEvent>());
			User user = _originContext.CurrentUser();
			var complaintRoom = issueCreatedEvent.Room as ComplaintRoom;
			Require.IsTrue(complaintRoom != null, () => new NotSupportedException());
			Require.IsTrue(complaintRoom.Complainant.Id == user.Id, () => new ForbiddenException());
			IssueReopenEvent response = complaintRoom.ReopenIssue(issueCreatedEvent, user);

			// The room records the reopen even when the ticket is Closed; only a ticket not yet
			// Closed is moved back to Open.
			if (issueCreatedEvent.Ticket.Status != TicketStatus.Closed)
			{
				_ticketUpdateService.UpdateTicket(new TicketUpdater
				{
					Id = issueCreatedEvent.Ticket.Id,
					Status = TicketStatus.Open
				});
				// The ticket's last update time is set from the reopen event's creation time, not
				// from a separate clock read.
				issueCreatedEvent.Ticket.LastUpdateDate = response.CreationDate;
			}

			_eventBus.Trigger(new MessageAddedToRoom(response, _originContext.Origin));
			return response;
		}

		public IssueResolvedEvent ResolveIssue(Guid issueEventId)
		{
			var issueCreatedEvent = _repository.Get(issueEventId) as IssueCreatedEvent;
			Require.IsTrue(issueCreatedEvent != null, () => new NotFoundException<IssueCreatedEvent>());
			User user = _originContext.CurrentUser();
			var complaintRoom = issueCreatedEvent.Room as ComplaintRoom;
			Require.IsTrue(complaintRoom != null, () => new NotSupportedException());
			// Any role except end user may resolve, and no complainant check is made here, unlike
			// reopen and close.
			Require.IsTrue(user.UserRoleHd != UserRoleHd.EndUser, () => new ForbiddenException());
			// Resolving is allowed only while the room has an open issue; otherwise null is
			// returned and nothing is changed or announced.
			if (complaintRoom.RoomStatus == ComplaintRoomStatus.IssueOpen)
			{
				// The room is solved against the ticket's latest creating or reopening event.
				// After a reopen, the resolution pairs with that reopen rather than with the event
				// whose id was passed in.
				BaseCreateIssueEvent createdEvent = _repository.GetLastCreatedOrReopenEvent(issueCreatedEvent.Ticket);
				IssueResolvedEvent resolvedEvent = complaintRoom.SolveIssue(createdEvent, user);
				if (issueCreatedEvent.Ticket.Status != TicketStatus.Closed)
				{
					_ticketUpdateService.UpdateTicket(new TicketUpdater
					{
						Id = issueCreatedEvent.Ticket.Id,
						Status = TicketStatus.Solved
					});
					// Unlike reopen and close, this step sets FinishDate from the resolution
					// event's creation time.
					issueCreatedEvent.Ticket.FinishDate = resolvedEvent.CreationDate;
				}

				_eventBus.Trigger(new MessageAddedToRoom(resolvedEvent, _originContext.Origin));
				return resolvedEvent;
			}

			return null;
		}

		public IssueClosedEvent CloseIssue(Guid issueEventId)
		{
			var issueCreatedEvent = _repository.Get(issueEventId) as IssueCreatedEvent;
			Require.IsTrue(issueCreatedEvent != null, () => new NotFoundException<IssueCreatedEvent>());
			User user = _originContext.CurrentUser();
			var complaintRoom = issueCreatedEvent.Room as ComplaintRoom;
			Require.IsTrue(complaintRoom != null, () => new NotSupportedException());
			Require.IsTrue(complaintRoom.Complainant.Id == user.Id, () => new ForbiddenException());
			// Closing requires the room's issue to be solved first; in any other status null is returned
			// with no event.
			if (complaintRoom.RoomStatus == ComplaintRoomStatus.IssueSolved)
			{
				// The room receives the event whose id was passed in here, whereas resolving used
				// the latest create-or-reopen event.
				IssueClosedEvent closedEvent = complaintRoom.CloseIssue(issueCreatedEvent, user);
				if (issueCreatedEvent.Ticket.Status != TicketStatus.Closed)
				{
					_ticketUpdateService.UpdateTicket(new TicketUpdater
					{
						Id = issueCreatedEvent.Ticket.Id,
						Status = TicketStatus.Closed
					});
					issueCreatedEvent.Ticket.LastUpdateDate = closedEvent.CreationDate;
				}
				_eventBus.Trigger(new MessageAddedToRoom(closedEvent, _originContext.Origin));
				return closedEvent;
			}

			return null;
		}
	}
}
