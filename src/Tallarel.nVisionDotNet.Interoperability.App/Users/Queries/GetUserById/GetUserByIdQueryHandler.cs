/*
 * Fetches a user by id through the repository and maps the result to UserDto with Mapster; an
 * unknown id gives null rather than an exception.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users.Queries.GetUserById;

internal sealed class GetUserByIdQueryHandler(
    IMapper mapper,
    IUserRepository userRepository) : IQueryHandler<GetUserByIdQuery, UserDto?>
{
    public async Task<UserDto?> Handle(GetUserByIdQuery request, CancellationToken cancellationToken)
    {
        var item = await userRepository.GetByIdWithOngoingAbsenceAsync(
            request.Id,
            cancellationToken);

        // The null check comes before mapping, so a missing user is reported as null instead of
        // reaching the mapper.
        if (item is null)
        {
            return null;
        }

        // The mapper configuration decides which fields of the loaded item appear in the DTO.
        return mapper.Map<UserDto>(item);
    }
}
