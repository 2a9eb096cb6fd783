namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Authentication;

/// <summary>
/// Error codes specific for authentication services
/// </summary>
public enum AuthenticationErrorCode
{
    /// <summary>
    /// User not available or not active
    /// </summary>
    UserNotActive,

    /// <summary>
    /// User account is disabled
    /// </summary>
    UserDisabled,

    /// <summary>
    /// Operation forbidden
    /// </summary>
    Forbidden,
    UsernameNotFound,
    IncorrectPassword,
    InactiveAccount,
}
