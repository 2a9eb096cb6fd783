/*
 * Builds a predicate that keeps user groups whose Id appears in the array given to the
 * constructor.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System.Linq.Expressions;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Filter
{
    public class UserGroupIdsFilter : IFilter<UserGroup>
    {
        private readonly int[] _ids;

        /// <summary>
        /// Called with no arguments, params yields an empty array, so the filter then matches no
        /// group; duplicate ids change nothing.
        /// </summary>
        public UserGroupIdsFilter(params int[] ids)
        {
            _ids = ids;
        }

        public Expression<Func<UserGroup, bool>> Filter => x => _ids.Contains(x.Id);
    }
}
