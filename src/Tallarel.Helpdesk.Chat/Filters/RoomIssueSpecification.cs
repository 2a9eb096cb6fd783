/*
 * A ticket specification that never yields a filter, so it carries no ticket criteria.
 */
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using System.Collections.Generic;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class RoomIssueSpecification : ISpecification<Ticket>
    {
        public IEnumerable<IFilter<Ticket>> AsEnumerableFilters()
        {
            yield break;
        }
    }
}
