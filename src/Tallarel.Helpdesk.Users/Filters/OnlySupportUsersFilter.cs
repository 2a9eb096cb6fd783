using System;
using System.Linq.Expressions;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Users.Filters
{
    public class OnlySupportUsersFilter: IFilter<User>
    {
        public Expression<Func<User, bool>> Filter
        {
            // Matches only Admin or Agent users who also have Full chat permission; other
            // roles are excluded even with Full permission.
            get { return x => (x.UserRoleHd == UserRoleHd.Admin || x.UserRoleHd == UserRoleHd.Agent) && x.ChatPermission == Core.Domain.Model.Users.ChatPermission.Full; }
        }
    }
}
