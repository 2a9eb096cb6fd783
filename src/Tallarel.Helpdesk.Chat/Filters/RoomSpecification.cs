/*
 * Turns an optional member user id into at most one room filter. When Member is null the sequence
 * is empty.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.Chat.Filters.RoomFilters;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class RoomSpecification : ISpecification<Room>
    {
        public int? Member { get; set; }

        public IEnumerable<IFilter<Room>> AsEnumerableFilters()
        {
            if(Member.HasValue)
                yield return new MemberFilter(Member.Value);
        }
    }
}
