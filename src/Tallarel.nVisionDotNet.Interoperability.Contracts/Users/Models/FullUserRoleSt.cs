using System.Text.Json.Serialization;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models;

/// <summary>
/// Specifies user role
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum FullUserRoleSt
{
    /// <summary>
    /// EndUser
    /// </summary>
    EndUser,

    /// <summary>
    /// Admin
    /// </summary>
    Admin,

    /// <summary>
    /// NoAccess
    /// </summary>
    NoAccess,
    None,
    Janitor,
    Manager,
}
