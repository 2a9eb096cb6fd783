/*
 * Builds a predicate that matches user groups whose MemberOf collection contains the group with
 * the given id, which selects the groups nested directly under that parent.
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
    public class UserGroupByParentGroupFilter : IFilter<UserGroup>
    {
        private readonly int _groupId;

        public UserGroupByParentGroupFilter(int groupId)
        {
            _groupId = groupId;
        }

        public Expression<Func<UserGroup, bool>> Filter
        {
            // A group with an empty MemberOf never matches, because Any over no elements is false.
            get { return (g) => g.MemberOf.Any(u => u.Id == _groupId); }
        }
    }
}
