/*
 * Paged user-group request that adds name filtering and Id or Name ordering to its paging base
 * record.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Queries;

public record GetUserGroupsQuery (
    UserGroupNameFiltering Filter,
    UserGroupOrdering Order  
    ) : PageQueryV2<UserGroupDto>;
