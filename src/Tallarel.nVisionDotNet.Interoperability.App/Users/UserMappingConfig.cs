/*
 * Registers Mapster mappings for four type pairs: a create command to the remote create request,
 * the user and ongoing absence entities to their DTOs, and a remote user to the local update
 * model. Members not configured here are matched by Mapster's default name convention.
 */
using Tallarel.nVisionDotNet.Interoperability.App.Users.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users.Updates;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.Requests;
using Mapster;
using CreateUserCommand = Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Commands.CreateUserCommand;
using RemoteUser = Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Users.Models.RemoteUser;

namespace Tallarel.nVisionDotNet.Interoperability.App.Users;

/// <summary>
///     Configuration for mapping Users using Mapster
/// </summary>
internal sealed class UserMappingConfig : IRegister
{
    public void Register(TypeAdapterConfig config)
    {
        config.ForType<CreateUserCommand, CreateEndUserRequest>();

        // Role fields are renamed between entity and DTO, merged users are reported as deleted,
        // and the stored Emails value is expanded into an array through ListEmails.
        // IgnoreNullValues(false) lets null source values overwrite the destination.
        config.ForType<User, UserDto>()
            .PreserveReference(true)
            .Map(dst => dst.UserRole, src => src.UserRoleHd)
            .Map(dst => dst.UserRoleSt, src => src.UserRoleBv)
            .Map(dst => dst.Deleted, src => src.Deleted || src.Merged)
            .Map(dst => dst.Emails, src => src.Emails.ListEmails().ToArray())
            .IgnoreNullValues(false);

        // The replacement user is mapped as a nested DTO. PreserveReference reuses instances that
        // are already mapped, and MaxDepth(2) limits how far nested objects are followed.
        config.ForType<OngoingAbsence, OngoingAbsenceDto>()
            .PreserveReference(true)
            .Map(dst => dst.AbsenceId, src => src.AbsenceId.ToString())
            .Map(dst => dst.Replacement, src => src.ReplacementUser)
            .IgnoreNullValues(false)
            .MaxDepth(2);

        // Renames the remote role and supervisor fields to the names used by the local update
        // model.
        config.ForType<RemoteUser, UserUpdateModel>()
            .Map(dst => dst.UserRoleBv, src => src.UserRoleSt)
            .Map(dst => dst.UserRoleReport, src => src.UserRoleReports)
            .Map(dst => dst.UserRoleScript, src => src.UserRolePowershell)
            .Map(dst => dst.IdUserSupervisor, src => src.IdSupervisor);
    }
}
