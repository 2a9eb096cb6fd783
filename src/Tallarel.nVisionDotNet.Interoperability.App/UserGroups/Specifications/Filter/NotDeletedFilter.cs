/*
 * Supplies a predicate that keeps only user groups whose Deleted flag is false. It is built as an
 * expression tree, so a LINQ provider can translate it into the query instead of filtering in
 * memory.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System.Linq.Expressions;
using System;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Filter
{
    public class NotDeletedFilter : IFilter<UserGroup>
    {
        public Expression<Func<UserGroup, bool>> Filter
        {
            get { return (x) => !x.Deleted; }
        }
    }
}
