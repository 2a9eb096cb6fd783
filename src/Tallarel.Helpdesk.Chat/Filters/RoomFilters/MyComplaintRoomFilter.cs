/*
 * Keeps complaint rooms whose complainant has the given user id. ComplaintRoomSpecification uses
 * it when its Complainant value is set.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomFilters
{
    public class MyComplaintRoomFilter : IFilter<ComplaintRoom>
    {
        private readonly int _userId;

        public MyComplaintRoomFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<ComplaintRoom, bool>> Filter => x => x.Complainant.Id == _userId;
    }
}
