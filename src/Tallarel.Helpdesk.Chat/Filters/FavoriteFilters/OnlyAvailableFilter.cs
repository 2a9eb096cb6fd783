using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Core.Domain.Model.Users;
using Tallarel.Core.Domain.Model.Users.Helpdesk;

namespace Tallarel.Helpdesk.Chat.Filters.FavoriteFilters
{
    /// <summary>
    /// Keeps the given user's favourites who are neither deleted nor merged and may chat with that
    /// user under both sides' chat permissions.
    /// </summary>
    public class OnlyAvailableFilter : IFilter<FavoriteContact>
    {
        private readonly int _userId;
        public OnlyAvailableFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<FavoriteContact, bool>> Filter
        {
            get
            {
                // Three cases are allowed. Both sides Full. The owner Full with a
                // helpdesk role above EndUser, and the contact OnlySupport. The owner
                // OnlySupport, and the contact with a helpdesk role above EndUser.
                return f => f.User.Id == _userId
                            && !f.FavoriteUser.Deleted && !f.FavoriteUser.Merged
                            && (
                                (f.User.ChatPermission == ChatPermission.Full
                                    && f.FavoriteUser.ChatPermission == ChatPermission.Full)

                                || (f.User.ChatPermission == ChatPermission.Full
                                    && f.FavoriteUser.ChatPermission == ChatPermission.OnlySupport
                                    && f.User.UserRoleHd != UserRoleHd.EndUser)

                                || (f.User.ChatPermission == ChatPermission.OnlySupport
                                    && f.FavoriteUser.UserRoleHd != UserRoleHd.EndUser));
            }
        }
    }
}
