/*
 * Reads a chat room's events and issue tickets for the current user, narrowing what that user may
 * see. GetEvents picks a filter set by whether ConnectPro mode is on and passes it, with an
 * ordering, to the room event repository. GetEvent and GetReadByUserUsers reuse that filtered
 * query as an access check for one event. In chat mode the filters bound events by the user's
 * first join time and membership periods; in ConnectPro mode the user's helpdesk role chooses the
 * specification.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Tallarel.Helpdesk.Chat.LastConversations;
using Tallarel.Helpdesk.Chat.Ordering;
using Tallarel.Helpdesk.Chat.Ordering.RoomEvents;
using Tallarel.Helpdesk.Chat.Filters;
using Tallarel.Helpdesk.Chat.Filters.RoomEventFilters;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Application.Chat
{
	public class RoomEventApplicationService
	{
		private readonly IOriginContext _originContext;
		private readonly IRoomEventRepository _repository;
		private readonly ILastConversationRepository _lastConversationRepository;
		private readonly IUserRoomPeriodsProvider _userRoomPeriodsProvider;
		private readonly IActiveModulesConfig _activeModulesConfig;

		public RoomEventApplicationService(IRoomEventRepository repository,
			IOriginContext originContext,
			IUserRoomPeriodsProvider userRoomPeriodsProvider,
			IActiveModulesConfig activeModulesConfig,
			ILastConversationRepository lastConversationRepository)
		{
			_repository = repository;
			_originContext = originContext;
			_userRoomPeriodsProvider = userRoomPeriodsProvider;
			_activeModulesConfig = activeModulesConfig;
			_lastConversationRepository = lastConversationRepository;
		}

		public RoomEvent GetEvent(Guid eventId)
		{
			RoomEvent roomEvent = _repository.Get(eventId);
			// The event is returned only if it also appears in the room's events as filtered for
			// the current user; otherwise ForbiddenException is raised.
			Require.NotEmpty(GetEvents(roomEvent.Room.Id).SingleOrDefault(x => x.Id == eventId), () => new ForbiddenException());
			return roomEvent;
		}

		public IQueryable<RoomEvent> GetEvents(Guid roomId, RoomEventFilterParams filter = null, RoomEventOrderParams order = null)
		{
			IEnumerable<IFilter<RoomEvent>> filters = CreateEventFilters(roomId, filter);

			return _repository.Get(filters, new RoomEventOrdering(order).AsOrder());
		}

		public IQueryable<Ticket> GetIssues(Guid roomId, ISpecification<Ticket> spec, IOrder<Ticket> order = null)
		{
			IEnumerable<IFilter<Ticket>> filters = spec?.AsEnumerableFilters();
			// Issues are the tickets held by the room's IssueCreatedEvent entries. A null spec
			// leaves filters null, so only the room restriction applies.
			IQueryable<Ticket> query = _repository.GetAll()
				.Where(x => x.RoomId == roomId)
				.OfType<IssueCreatedEvent>()
				.Select(x => x.Ticket);
			if (filters != null)
			{
				query = filters.Aggregate(query, (current, filter) => current.Where(filter.Filter));
			}

			if (order != null)
			{
				return order.Order(query);
			}

			// With no order given, tickets are sorted by DisplayId ascending.
			return query.OrderBy(x => x.DisplayId);
		}

		public MessageEvent GetReadByUserUsers(Guid eventId)
		{
			// The cast gives null for an event of another type, which fails like a missing one.
			// The second check applies the same visibility rule as GetEvent.
			var msgEvent = _repository.Get(eventId) as MessageEvent;
			Require.NotEmpty(msgEvent, () => new ForbiddenException("Room eventRest not found"));
			Require.NotEmpty(GetEvents(msgEvent.Room.Id).SingleOrDefault(x => x.Id == eventId), () => new ForbiddenException());
			return msgEvent;
		}

		private IEnumerable<IFilter<RoomEvent>> CreateEventFilters(Guid roomId, RoomEventFilterParams filter)
		{
			if (_activeModulesConfig.ConnectProMode)
			{
				return CreateEventFiltersForConnectProMode(roomId, filter);
			}

			return CreateEventFiltersForChatMode(roomId, filter);
		}

		private IEnumerable<IFilter<RoomEvent>> CreateEventFiltersForConnectProMode(Guid roomId, RoomEventFilterParams filter)
		{
			User user = _originContext.CurrentUser();

			ISpecification<RoomEvent> spec = null;
			// End users get the plain room specification. Every other role gets the admin
			// specification, told whether a last-conversation record exists for this user and
			// room.
			if (user.UserRoleHd == UserRoleHd.EndUser)
			{
				spec = new RoomEventSpecification(roomId, filter);
			}
			else
			{
				bool userStartedConversation = _lastConversationRepository.Get(user.Id, roomId) != null;

				spec = new ConnectProAdminRoomEventSpecification(roomId, filter, userStartedConversation);
			}

			return spec.AsEnumerableFilters().ToList();
		}

		private IEnumerable<IFilter<RoomEvent>> CreateEventFiltersForChatMode(Guid roomId, RoomEventFilterParams filter)
		{
			User user = _originContext.CurrentUser();
			var spec = new RoomEventSpecification(roomId, filter);

			//Events before user was added to room should not included to search
			DateTime userAddedTimestamp = UserAddedToRoomTimestamp(roomId, user.Id);
			// Keeps the later of the requested start and the join time. A start of T1 with the
			// user joined at a later T2 becomes T2; a start after T2 is kept; no start becomes T2.
			if (spec.From == null || (userAddedTimestamp >= spec.From))
			{
				spec.From = userAddedTimestamp;
			}

			//Only events from periods when user was a member of the room are included
			IEnumerable<ChatUserMemberPeriod> chatUserMemberPeriods =
				_userRoomPeriodsProvider.GetInclusivePeriods(roomId, user.Id);

			var filters = spec.AsEnumerableFilters().ToList();
			// Appended to the specification's filters, so the start bound and the membership
			// periods apply together.
			var dateInBetween = new DateInBetweenFilter(chatUserMemberPeriods);
			filters.Add(dateInBetween);
			return filters;
		}

		private DateTime UserAddedToRoomTimestamp(Guid roomId, int userId)
		{
			// Events are listed oldest first, so the match is the first time this user was added;
			// the list is materialized before matching on UserAdded.
			UserAddedEvent addedEvent =
				_repository.Get(new[] { new RoomFilter(roomId) },
						new CreationDateOrder())
					.OfType<UserAddedEvent>()
					.ToList()
					.FirstOrDefault(x => x.UserAdded.Id == userId);
			// A user never added to the room has no join time and is refused, which blocks every
			// chat-mode event query for them.
			Require.NotEmpty(addedEvent, () => new ForbiddenException());

			return addedEvent.CreationDate;
		}
	}
}
