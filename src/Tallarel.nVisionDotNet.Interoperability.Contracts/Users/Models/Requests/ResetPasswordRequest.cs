using Tallarel.nVisionDotNet.Common.Domain.License;

namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Users.Models.Requests;

/// <summary>
/// No validation attributes; only the required keyword forces both members to be set.
/// </summary>
public class ResetPasswordRequest
{
    /// <summary>
    /// Module for which the password reset link should be generated
    /// </summary>
    public required NVisionActiveModules Module { get; init; }

    /// <summary>
    /// Username or Email of the user
    /// </summary>
    public required string UserNameOrEmail { get; init; }
}
