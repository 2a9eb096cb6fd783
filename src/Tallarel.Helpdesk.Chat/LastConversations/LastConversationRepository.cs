/*
 * Reads conversation statuses and complaint rooms for the user of the current origin, newest event
 * first, paged by offset and limit. The paging methods require the origin to be a user and default
 * to 20 items when no limit is given. The lookup by user and room id needs no origin.
 */
using Tallarel.Core.Domain;
using Tallarel.HelpDesk.Domain;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace Tallarel.Helpdesk.Chat.LastConversations
{
    public class LastConversationRepository : ILastConversationRepository
    {
        /// <summary>
        /// The constant is unsigned but is cast to int before use, so Take receives 20 when limit
        /// is null.
        /// </summary>
        private const uint DEFAULT_LIMIT = 20;

        private readonly IChatContext _context;
        private readonly IOriginContext _originContext;

        public LastConversationRepository(IChatContext context, IOriginContext originContext)
        {
            _context = context;
            _originContext = originContext;
        }

        public IEnumerable<ConversationStatus> Get(int? limit, int offset)
        {
            // Example: a null limit with offset 40 skips 40 statuses and takes the next 20. A
            // limit of 0 takes none, and negative values are passed to Skip and Take unchanged.
            var loadedLimit = limit ?? (int)DEFAULT_LIMIT;
            var origin = _originContext?.Origin;
            // A null origin context, a missing origin or an origin without a user all fail here,
            // before any query runs.
            Require.IsTrue(origin != null && origin.User != null, () => new ArgumentException<User>("Origin must be of user type"));

            var currentUserId = origin.User.Id;
            return _context.ConversationStatuses.Where(x => x.User.Id == currentUserId)
                .OrderByDescending(x => x.LastEventDate)
                .Skip(offset)
                .Take(loadedLimit)
                .ToList();
        }

        public IEnumerable<ComplaintRoom> GetComplaintRoomsWithLastEvent(int? limit, int offset)
        {
            var loadedLimit = limit ?? (int)DEFAULT_LIMIT;
            var origin = _originContext?.Origin;
            Require.IsTrue(origin != null && origin.User != null,
                () => new ArgumentException<User>("Origin must be of user type"));

            var currentUserId = origin.User.Id;
            // Returns only rooms that are not deleted, include the current user as a member and
            // have a last-event date; rooms with a null LastEventDate are excluded rather than
            // sorted last.
            return _context.Rooms.Where(r => !r.Deleted)
                .Where(r => r.Members.Any(m => m.Id == currentUserId))
                .OfType<ComplaintRoom>()
                .Where(r => r.LastEventDate.HasValue)
                .OrderByDescending(x => x.LastEventDate)
                .Skip(offset)
                .Take(loadedLimit)
                .ToList();
        }

        public ConversationStatus Get(int userId, System.Guid roomId)
        {
            // Searches only room statuses; SingleOrDefault returns null when none matches and
            // throws when more than one does.
            return _context.ConversationStatuses.OfType<RoomConversationStatus>()
                .SingleOrDefault(x => x.Room.Id == roomId && x.User.Id == userId);
        }
    }
}
