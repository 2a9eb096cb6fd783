/*
 * Answers chat searches for the current user and returns one page of results plus a total match
 * count. A private-message search joins a phrase filter to a filter that ties the current user to
 * one interlocutor. A room search uses a phrase filter and, outside ConnectPro mode, also a filter
 * on the user's periods in that room. Both kinds count the matches first and then page with
 * Skip/Take, so Total covers every match while Items holds at most limit entries.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.Chat.Ordering;
using Tallarel.Helpdesk.Chat.Ordering.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.Search.Filters.PrivateMessages;
using Tallarel.Helpdesk.Search.Filters.RoomMessages;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Core.Domain.Model.Utils.Settings;

namespace Tallarel.Helpdesk.Search
{
    public class ChatSearchService : IChatSearchService
    {
        private readonly IUserRoomPeriodsProvider _periodsProvider;
        private readonly IActiveModulesConfig _activeModulesConfig;
        private readonly IPrivateMessageRepository _privateMessageRepository;
        private readonly IOriginContext _originContext;
        private readonly IRoomEventRepository _roomEventRepository;

        public ChatSearchService(IOriginContext originContext,
            IPrivateMessageRepository privateMessageRepository,
            IRoomEventRepository roomEventRepository,
            IUserRoomPeriodsProvider periodsProvider,
            IActiveModulesConfig activeModulesConfig)
        {
            _periodsProvider = periodsProvider;
            _activeModulesConfig = activeModulesConfig;
            _privateMessageRepository = privateMessageRepository;
            _originContext = originContext;
            _roomEventRepository = roomEventRepository;
        }

        public ISearchResult<PrivateMessage> SearchForPrivateMessages(int interlocutorId, string query, int offset, int limit)
        {
            // Both filters go to the repository together. The current user's id is read from the
            // origin context, not passed in by the caller.
            var filters = new List<IFilter<PrivateMessage>>
            {
                new PrivateMessagesSearchPhraseFilter(query),
                new UserPrivateMessagesFilter(_originContext.CurrentUser().Id, interlocutorId)
            };

            var messages = _privateMessageRepository.Get(filters).AsQueryable();
            // The count is taken before paging, so Total reflects all matches whatever offset and
            // limit are.
            var totalCount = messages.Count();

            // Results are ordered newest first. With offset 20 and limit 10, this returns the 21st
            // to 30th newest matching messages.
            var pagedMessages = messages.OrderByDescending(m => m.CreationDate)
                .Skip(offset)
                .Take(limit)
                .ToList();

            return new SearchResult<PrivateMessage>
            {
                Items = pagedMessages,
                Total = totalCount,
                Limit = limit,
                From = offset
            };
        }

        public ISearchResult<MessageEvent> SearchForRoomMessages(System.Guid roomId, string query, int offset, int limit)
        {
            // Periods are fetched for this room and the current user, but they are used only when
            // the period filter below is added.
            var periods = _periodsProvider.GetInclusivePeriods(roomId, _originContext.CurrentUser().Id).ToList();

            var filters = new List<IFilter<RoomEvent>>
            {
                new RoomMessagesPhraseFilter(roomId, query)
            };

            // In ConnectPro mode only the phrase filter applies, so results are not limited to the
            // user's periods.
            if (!_activeModulesConfig.ConnectProMode)
            {
                filters.Add(new RoomMessagesInPeriodsFilter(roomId, periods));
            }

            return PrepareSearchResult(filters, offset, limit);
        }

        private ISearchResult<MessageEvent> PrepareSearchResult(IList<IFilter<RoomEvent>> filters, int offset, int limit)
        {
            // CreationDateOrder(true) is handed to the repository, so ordering is set there and
            // not in this method before Skip/Take.
            var roomEvents = _roomEventRepository
                .Get(filters, new CreationDateOrder(true))
                .AsQueryable();

            // This count covers every RoomEvent that matches the filters, taken before the
            // narrowing to MessageEvent below.
            var totalCount = roomEvents.Count();

            var pagedMessages = new List<MessageEvent>();

            // When nothing matches, the second query is skipped and Items stays an empty list
            // rather than null.
            if (totalCount > 0)
            {
                // Include eager-loads Sender and Room with the page. Skip/Take apply after the
                // MessageEvent type filter, so offset and limit count message events only.
                pagedMessages = roomEvents.OfType<MessageEvent>()
                    .Include(m => m.Sender)
                    .Include(m => m.Room)
                    .Skip(offset)
                    .Take(limit).ToList();
            }

            return new SearchResult<MessageEvent>
            {
                From = offset,
                Limit = limit,
                Total = totalCount,
                Items = pagedMessages
            };
        }
    }
}
