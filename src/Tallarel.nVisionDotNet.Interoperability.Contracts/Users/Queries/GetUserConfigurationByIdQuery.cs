/*
 * Query by int user id that returns a UserConfiguration struct, whose only field is a flag for
 * desktop preview permission.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Queries;

public record GetUserConfigurationByIdQuery(int Id) : IQuery<UserConfiguration>;

public struct UserConfiguration
{
    [Required]
    public required bool IsDesktopPreviewAllowed { get; init; }
}
