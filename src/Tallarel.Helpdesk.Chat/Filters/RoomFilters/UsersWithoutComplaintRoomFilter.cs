/*
 * Keeps users who are complainant in none of the captured complaint rooms. An empty room
 * collection lets every user through, since All over no elements is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomFilters
{
    public class UsersWithoutComplaintRoomFilter : IFilter<User>
    {
        private IEnumerable<ComplaintRoom> _complaintRooms;

        public UsersWithoutComplaintRoomFilter(IEnumerable<ComplaintRoom> complaintRooms)
        {
            _complaintRooms = complaintRooms;
        }

        public Expression<Func<User, bool>> Filter => x => _complaintRooms.All(r => r.Complainant.Id != x.Id);
    }
}
