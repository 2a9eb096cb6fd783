/*
 * Selects users by chat permission alone, ignoring role, through an IFilter expression.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class UsersWithChatPermissionFilter: IFilter<User>
    {
        /// <summary>
        /// An expression tree rather than a delegate, so callers can compose or translate the
        /// predicate.
        /// </summary>
        public Expression<Func<User, bool>> Filter
        {
            // Every chat permission except Denied passes.
            get { return x => x.ChatPermission != Core.Domain.Model.Users.ChatPermission.Denied; }
        }
    }
}
