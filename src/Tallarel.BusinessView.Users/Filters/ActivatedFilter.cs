/*
 * Supplies a predicate over User that keeps users whose Activated flag equals the value given at
 * construction, true by default.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.Users.Filters
{
    public class ActivatedFilter : IFilter<User>
    {
        private readonly bool _activated;

        public ActivatedFilter( bool activated = true )
        {
            _activated = activated;
        }


        public Expression<Func<User, bool>> Filter
        {
            // Passing false selects users that are not activated.
            get { return u => u.Activated == _activated; }
        }
    }
}
