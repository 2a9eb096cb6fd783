/*
 * Answers a by-id query for a user group. It asks the repository for the entity with the request's
 * Id and maps a found entity with Mapster into the contract DTO. A missing group yields null
 * rather than an exception, as the handler's nullable response type allows.
 */
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Queries;
using MapsterMapper;
using MediatR;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Queries
{
    public sealed class GetUserGroupByIdQueryHandler : IRequestHandler<GetUserGroupByIdQuery, UserGroupDto?>
    {
        private IUserGroupRepository _userGroupRepository;
        private IMapper _mapper;

        public GetUserGroupByIdQueryHandler(
            IUserGroupRepository userGroupRepository,
            IMapper mapper)
        {
            _userGroupRepository = userGroupRepository;
            _mapper = mapper;
        }

        public async Task<UserGroupDto?> Handle(GetUserGroupByIdQuery request, CancellationToken cancellationToken)
        {
            var userGroup = await _userGroupRepository.GetByIdAsync(request.Id, cancellationToken);

            // Returning early keeps null away from the mapper, so callers read a null result as
            // "not found".
            if (userGroup == null)
            {
                return null;
            }

            return _mapper.Map<UserGroupDto>(userGroup);
        }
    }
}
