/*
 * Builds a predicate that matches user groups whose Users collection contains the user with the
 * given id, which lists the groups that one user belongs to.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System.Linq;
using System.Linq.Expressions;
using System;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Filter
{
    public class UserGroupByUserFilter : IFilter<UserGroup>
    {
        private readonly int _userId;

        public UserGroupByUserFilter(int userId)
        {
            _userId = userId;
        }

        public Expression<Func<UserGroup, bool>> Filter
        {
            // A group with no users never matches, because Any on an empty collection is false.
            get { return (g) => g.Users.Any(u => u.Id == _userId); }
        }
    }
}
