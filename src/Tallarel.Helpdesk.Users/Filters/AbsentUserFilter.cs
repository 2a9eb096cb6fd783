/*
 * Selects users that have an OngoingAbsence set, as an expression the user queries apply with
 * Where.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class AbsentUserFilter : IFilter<User>
    {
        public Expression<Func<User, bool>> Filter
        {
            get { return u => u.OngoingAbsence != null; }
        }
    }
}
