/*
 * AutoMapper profile that turns domain user groups into DTOs and remote proxy user groups into
 * domain update models; members with matching names map by convention.
 */
using Tallarel.nVisionDotNet.Interoperability.Contracts.UserGroups.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models;
using AutoMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.UserGroups
{
    public class UserGroupMappingProfile : Profile
    {
        public UserGroupMappingProfile()
        {
            // Null source collections stay null in the destination instead of becoming empty
            // collections.
            AllowNullCollections = true;

            CreateMap<UserGroup, UserGroupDto>()
                .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name ?? string.Empty));

            CreateMap<RemoteUserGroup, UserGroupUpdateModel>()
                .ForMember(x => x.HasSupervisorAccessToProductivity, opt => opt.MapFrom(x => x.SupervisorAccessToActivity));
        }
    }
}
