/*
 * Filter matching every user whose ChatPermission is Full. The expression does not look at the
 * user's role.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class EndUserWithFullChatPermissionFilter : IFilter<User>
    {
        public Expression<Func<User, bool>> Filter
        {
            get { return x => x.ChatPermission == Core.Domain.Model.Users.ChatPermission.Full; }
        }
    }
}
