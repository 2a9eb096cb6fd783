/*
 * Restricts rules by whether their assigned user is enabled, matching a rule when the user's
 * Enabled flag is among the allowed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketAssignmentCondition;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketAssignments.Filters
{
    public class UserActiveFilter : IFilter<TicketAssignment>
    {
        private readonly IEnumerable<bool> _activeUser;

        public UserActiveFilter(IEnumerable<bool> activeUser)
        {
            _activeUser = activeUser.Distinct();
        }

        public Expression<Func<TicketAssignment, bool>> Filter
        {
            // With {true, false} every rule passes, and with an empty sequence none does.
            get { return ta => _activeUser.Contains(ta.User.Enabled); }
        }
    }
}
