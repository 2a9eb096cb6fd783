/*
 * Selects users whose Activated flag equals the value given at construction; with no argument it
 * keeps activated users, and passing false keeps only those not activated.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class ActivatedFilter : IFilter<User>
    {
        private readonly bool _activated;

        public ActivatedFilter(bool activated = true)
        {
            _activated = activated;
        }

        public Expression<Func<User, bool>> Filter
        {
            get
            {
                return u => u.Activated == _activated;
            }
        }
    }
}
