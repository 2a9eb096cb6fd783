/*
 * Matches rules whose assigned user's id is in the given id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class UserFilter : IFilter<TicketAssignment>
    {
        private readonly IEnumerable<int> _ids;

        public UserFilter(IEnumerable<int> ids)
        {
            // Ids are kept as given, duplicates included, and an empty list makes the filter match
            // no rule.
            _ids = ids;
        }

        public Expression<Func<TicketAssignment, bool>> Filter
        {
            get { return ta => _ids.Contains(ta.User.Id); }
        }
    }
}
