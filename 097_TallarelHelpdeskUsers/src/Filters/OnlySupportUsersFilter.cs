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
            // Matches only Admin or SuperAdmin users who also have Full chat permission; other
            // roles are excluded even with Full permission.
            get { return x => (x.UserRoleHd == UserRoleHd.SuperAdmin || x.UserRoleHd == UserRoleHd.Admin) && x.ChatPermission == UserChatPermission.Full; }
        }
    }
}
