/*
 * Returns a page of user groups. The query's offset, limit, search text and order are copied into
 * a UserGroupSpecification, and the repository applies it, maps the matching groups to
 * UserGroupDto and builds the PageResultV2.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Include;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Specifications;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;
using Mapster;
using MediatR;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Queries;

public sealed class GetUserGroupsQueryHandler(IUserGroupRepository userGroupRepository) : IRequestHandler<GetUserGroupsQuery, PageResultV2<UserGroupDto>>
{
    public async Task<PageResultV2<UserGroupDto>> Handle(GetUserGroupsQuery request, CancellationToken cancellationToken)
    {
        // A null Filter yields a null Search, and the offset and limit are passed on unchanged, so
        // their range is whatever the specification and repository accept.
        var spec = new UserGroupSpecification()
        {
            Skip = request.Offset,
            Take = request.Limit,
            Search = request.Filter?.Search,
            Order = request.Order,
        };

        return await userGroupRepository.GetAsync<UserGroupDto>(spec, cancellationToken);
    }
}
