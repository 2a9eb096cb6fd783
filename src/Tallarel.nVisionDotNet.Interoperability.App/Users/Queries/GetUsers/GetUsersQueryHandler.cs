/*
 * Answers a paged user query: it turns the request's filter, order, offset and limit into a user
 * specification, fetches the matching page with each user's ongoing absence loaded, and maps only
 * the items to DTOs.
 */
using Tallarel.nVisionDotNet.Common.App.Repositories.Filter;
using Tallarel.nVisionDotNet.Common.App.Repositories.Order;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications.Filter;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Specifications;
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
        // The request's offset and limit become the specification's Skip and Take, while filter
        // and order are passed through unchanged.
        var spec = new UserSpecification
        {
            Filtering = request.Filter,
            Order = request.Order,
            Skip = request.Offset,
            Take = request.Limit
        };

        // This uses the absence-loading query rather than a plain GetAsync, so the mapped DTOs can
        // include absence data.
        var page = await userRepository.GetWithOngoingAbsenceAsync(spec, cancellationToken);

        // Only the items are mapped; total, offset and limit are passed on unchanged.
        return new PageResultV2<UserDto>(
            mapper.Map<IReadOnlyList<UserDto>>(page.Items),
            page.Total,
            page.Offset,
            page.Limit
        );
    }
}
