/*
 * User data transfer object; every property except EmailsRaw is required, so object initializers
 * must set them, and most are init-only, leaving just EmailsRaw, Emails and OngoingAbsence
 * writable afterwards.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.FixedAssets.Contracts.Models;

public class UserDto
{
    public required int Id { get; init; }
    public required string UserName { get; init; }
    public required UserRoleHd UserRole { get; init; }
    public required bool Activated { get; init; }
    public required ChatPermission ChatPermission { get; init; }
    public required bool Deleted { get; init; }
    public required bool Enabled { get; init; }
    public required string FullName { get; init; }
    public required string Email { get; init; }

    /// <summary>
    /// JsonIgnore keeps this raw value out of serialized JSON, where only the Emails array appears.
    /// </summary>
    [JsonIgnore]
    public string EmailsRaw { get; set; }
    public required string[] Emails { get; set; }
    public required string MobilePhone { get; init; }
    public required string PhoneNumber { get; init; }
    public required string ThumbnailPhotoHash { get; init; }
    public required bool IsImportedFromActiveDirectory { get; init; }
    public required OngoingAbsenceDto OngoingAbsence { get; set; }
}
