/*
 * AutoMapper profile for users: create commands become proxy requests, domain users become DTOs,
 * and remote proxy users become domain update models, with explicit maps wherever member names
 * differ.
 */
using System.Linq;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;
using AutoMapper;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users
{
    public class UserMappingProfile : Profile
    {
        public UserMappingProfile()
        {
            // Only same-named members are copied here.
            CreateMap<CreateUserCommand, CreateEndUserRequest>();

            CreateMap<User, UserDto>()
                .ForMember(x => x.UserRoleSt, opt => opt.MapFrom(x => x.UserRoleBv))
                .ForMember(x => x.Emails, opt => opt.MapFrom(x => x.Emails.ListEmails().ToArray()));

            // The remote model names roles and supervisor differently, so each renamed member is
            // mapped explicitly; UserRoleSt here goes to UserRoleBv, the reverse of the DTO map
            // above.
            CreateMap<RemoteUser, UserUpdateModel>()
                .ForMember(x => x.UserRoleBv, opt => opt.MapFrom(x => x.UserRoleSt))
                .ForMember(x => x.UserRoleReport, opt => opt.MapFrom(x => x.UserRoleReports))
                .ForMember(x => x.UserRoleScript, opt => opt.MapFrom(x => x.UserRolePowershell))
                .ForMember(x => x.IdUserSupervisor, opt => opt.MapFrom(x => x.IdSupervisor));
        }
    }
}
