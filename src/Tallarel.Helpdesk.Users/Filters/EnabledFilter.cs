/*
 * Selects users whose Enabled flag equals the value given at construction; with no argument it
 * keeps enabled users, and passing false keeps only disabled ones.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class EnabledFilter : IFilter<User>
    {
        private readonly bool _enabled;

        public EnabledFilter(bool enabled = true)
        {
            _enabled = enabled;
        }

        public Expression<Func<User, bool>> Filter
        {
            get
            {
                return u => u.Enabled == _enabled;
            }
        }
    }
}
