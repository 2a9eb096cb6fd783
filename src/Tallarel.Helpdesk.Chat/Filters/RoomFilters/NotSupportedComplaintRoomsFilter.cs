/*
 * Keeps complaint rooms where the given user is not among the members, the exact negation of
 * SupportedComplaintRoomsFilter. A room with no members always matches.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomFilters
{
    public class NotSupportedComplaintRoomsFilter : IFilter<ComplaintRoom>
    {
        private readonly int _userId;

        public NotSupportedComplaintRoomsFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<ComplaintRoom, bool>> Filter => r => !r.Members.Any(m => m.Id == _userId);
    }
}
