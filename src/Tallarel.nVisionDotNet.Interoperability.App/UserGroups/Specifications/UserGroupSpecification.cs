/*
 * Holds paging, name-search and ordering options for listing user groups and turns them into the
 * filter and order objects that a repository consumes. AsEnumerableFilters lazily yields a name
 * filter only when search settings are present, so a specification with no settings applies no
 * filtering. OrderBy picks a single sort key by fixed priority.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications.Order;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications
{
    public class UserGroupSpecification : ISpecification<UserGroup>
    {
        public int? Skip { get; set; }
        public int? Take { get; set; }

        public TextSearchSettings<UserGroupNameSearchModel>? Search { get; set; }
        public UserGroupOrdering? Order { get; set; }

        public IEnumerable<IFilter<UserGroup>> AsEnumerableFilters()
        {
            if (Search != null)
            {
                yield return new UserGroupNameFilter(Search);
            }
        }

        public IOrder<UserGroup> OrderBy()
        {
            // Id ordering takes priority: if both Id and Name are set, Name is ignored. The out
            // value supplies the ascending flag.
            if ((Order?.Id).IsSet(out var idOrderIsAsc))
            {
                return new UserGroupIdOrder(idOrderIsAsc);
            }

            if ((Order?.Name).IsSet(out var nameOrderIsAsc))
            {
                return new UserGroupNameOrder(nameOrderIsAsc);
            }

            // When no ordering is requested, groups sort by name in ascending order.
            return new UserGroupNameOrder();
        }
    }
}
