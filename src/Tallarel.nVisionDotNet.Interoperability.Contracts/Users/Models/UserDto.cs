using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using System.ComponentModel.DataAnnotations.Schema;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

public class UserDto
{
    public required int Id { get; init; }
    public required string UserName { get; init; }
    /// <summary>
    /// UserRole has the same type as UserRoleHd; both are filled independently.
    /// </summary>
    public required UserRoleHd UserRole { get; init; }
    public required UserRoleNv UserRoleNv { get; init; }
    public required UserRoleHd UserRoleHd { get; init; }
    public required UserRoleSd UserRoleSd { get; init; }
    public required UserRoleSt UserRoleSt { get; init; }
    public required UserRoleReport UserRoleReport { get; init; }
    public required bool Activated { get; init; }
    public required ChatPermission ChatPermission { get; init; }
    public required bool Deleted { get; init; }
    public required bool Enabled { get; init; }
    public required string FullName { get; init; }
    /// <summary>
    /// Single optional address, kept next to the required Emails array.
    /// </summary>
    public string? Email { get; init; }
    /// <summary>
    /// Required, so an empty array rather than null stands for a user with no addresses.
    /// </summary>
    public required string[] Emails { get; init; }
    public string? MobilePhone { get; init; }
    public string? PhoneNumber { get; init; }
    public string? ThumbnailPhotoHash { get; init; }
    /// <summary>
    /// Indicates if the user was imported from active directory
    /// </summary>
    /// <value>True if the user was imported from active directory; otherwise, false</value>
    public required bool IsImportedFromActiveDirectory { get; init; }
    /// <summary>
    /// Contains information about the user's absence if the current time is within the absence period
    /// </summary>
    public OngoingAbsenceDto? OngoingAbsence { get; init; }
}
