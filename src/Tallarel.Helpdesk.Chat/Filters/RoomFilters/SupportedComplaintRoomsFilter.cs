/*
 * Keeps complaint rooms that list the given user among their members. The test is the same as
 * MemberFilter's, but typed for ComplaintRoom queries.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomFilters
{
    public class SupportedComplaintRoomsFilter : IFilter<ComplaintRoom>
    {
        private readonly int _userId;

        public SupportedComplaintRoomsFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<ComplaintRoom, bool>> Filter => r => r.Members.Any(m => m.Id == _userId);
    }
}
