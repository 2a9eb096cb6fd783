/*
 * Keeps rooms whose Members collection contains a member with the given user id. A room with no
 * members never matches.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomFilters
{
    public class MemberFilter : IFilter<Room>
    {
        private readonly int _userId;

        public MemberFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<Room, bool>> Filter => r => r.Members.Any(m => m.Id == _userId);
    }
}
