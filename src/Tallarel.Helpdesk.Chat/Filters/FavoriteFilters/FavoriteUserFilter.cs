/*
 * Builds a predicate that keeps favourite-contact records whose favourite side has the given user
 * id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.FavoriteFilters
{
    public class FavoriteUserFilter : IFilter<FavoriteContact>
    {
        private readonly int _favoriteUserId;
        public FavoriteUserFilter(int favoriteUserId)
        {
            _favoriteUserId = favoriteUserId;
        }

        public Expression<Func<FavoriteContact, bool>> Filter
        {
            // This matches FavoriteUser, the contact that was starred. UserFilter matches User,
            // the owner of the list.
            get { return f => f.FavoriteUser.Id == _favoriteUserId; }
        }
    }
}
