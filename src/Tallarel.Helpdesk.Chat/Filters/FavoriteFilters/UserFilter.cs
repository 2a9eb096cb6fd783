/*
 * Builds a predicate that keeps favourite-contact records owned by the given user id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.FavoriteFilters
{
    public class UserFilter : IFilter<FavoriteContact>
    {
        private readonly int _userId;

        public UserFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<FavoriteContact, bool>> Filter
        {
            // This compares User, the owner, and ignores FavoriteUser.
            get { return f => f.User.Id == _userId; }
        }
    }
}
