using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Enums;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using MapsterMapper;
using MediatR;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Queries.GetUsers;

public sealed class GetUsersQueryHandler(IUserRepository userRepository, IMapper mapper)
    : IRequestHandler<GetUsersQuery, PageResultV2<UserDto>>
{
    public async Task<PageResultV2<UserDto>> Handle(GetUsersQuery request, CancellationToken cancellationToken)
    {
        // The ID filter is always applied, so an empty ID list yields an empty page rather than
        // all users.
        var spec = Specification<User>.All()
            .AddFilter(new UserIdsFilter(request.Settings.UserIds));

        // Roles filter only when roles are given; an empty list would otherwise exclude every
        // user.
        if (request.Settings.Roles.Length > 0)
            spec.AddFilter(new UserRolesFilter(request.Settings.Roles.Select(r => r.Map()).ToHashSet()));

        // Any direction other than Ascending sorts descending.
        spec.AddOrderBy(new UserOrder(request.Settings.SortField, request.Settings.SortDirection == SortDirection.Ascending));

        var page = await userRepository.GetWithOngoingAbsenceAsync(spec, cancellationToken);

        // Only the items are mapped; count, page, page size and next-page flag are passed on
        // unchanged.
        return new PageResultV2<UserDto>(
            mapper.Map<IReadOnlyList<UserDto>>(page.Items),
            page.Count,
            page.Page,
            page.PageSize,
            page.HasNextPage
        );
    }
}
