/*
 * Registers Mapster rules for user groups: entity to DTO, and remote proxy group to update model.
 * Properties that are not named here fall back to Mapster's name matching.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models;
using Mapster;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups
{
    internal sealed class UserGroupMappingConfig : IRegister
    {
        public void Register(TypeAdapterConfig config)
        {
            // A null entity Name becomes an empty string in the DTO.
            config.ForType<UserGroup, UserGroupDto>()
                .Map(dst => dst.Name, src => src.Name ?? string.Empty);

            // The remote SupervisorAccessToActivity flag feeds HasSupervisorAccessToProductivity,
            // because the differing names would not pair up by convention.
            config.ForType<RemoteUserGroup, UserGroupUpdateModel>()
                .Map(dst => dst.HasSupervisorAccessToProductivity, src => src.SupervisorAccessToActivity);
        }
    }
}
