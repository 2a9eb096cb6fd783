/*
 * Reads user groups from the local user context and hides rows flagged Deleted. Get builds on
 * TryGet and throws when TryGet finds nothing. GetAll returns a deferred query ordered by Id.
 */
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;
using Tallarel.SecurityDashboard.Domain.Interface.Users;
using Tallarel.SecurityDashboard.DomainModel.Users;

namespace Tallarel.SecurityDashboard.Users.Groups
{
    internal class LocalUserGroupRepository : ILocalUserGroupRepository
    {
        /// <summary>
        /// Kept as an Expression rather than a delegate, so Where stays on IQueryable and the
        /// filter is translated into the database query.
        /// </summary>
        private readonly Expression<System.Func<UserGroup, bool>> _notDeletedFilter = u => !u.Deleted;
        private readonly ILocalUserContext _localUserContext;

        public LocalUserGroupRepository(ILocalUserContext localUserContext)
        {
            _localUserContext = localUserContext;
        }

        public UserGroup Get(int userGroupId)
        {
            UserGroup g;
            if (!TryGet(userGroupId, out g))
            {
                throw new NotFoundException<UserGroup>();
            }
            return g;
        }

        public IQueryable<UserGroup> GetAll()
        {
            // Include eagerly loads MemberOf for GetAll callers only; Get and TryGet query without
            // it.
            return _localUserContext.UserGroups.Include(g => g.MemberOf)
                .Where(_notDeletedFilter)
                .OrderBy(g => g.Id);                    
        }

        public bool TryGet(int userGroupId, out UserGroup userGroup)
        {
            // SingleOrDefault returns null when no non-deleted group has this id, and throws if
            // more than one matches.
            userGroup = _localUserContext.UserGroups.Where(_notDeletedFilter).SingleOrDefault(u => u.Id == userGroupId);

            return userGroup != null;
        }
    }
}
