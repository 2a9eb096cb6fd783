/*
 * Immutable outcome of checking a session token: either a valid result carrying the user id and
 * principal, or an invalid one carrying a failure reason, built through the two factory methods.
 */
using System.Security.Claims;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Models;

public readonly struct UserSessionResult
{
    public bool IsValid { get; }

    public int UserId { get; }

    public ClaimsPrincipal? Principal { get; }

    public string FailureReason { get; }

    private UserSessionResult(bool isValid, int userId, ClaimsPrincipal? principal, string failureReason)
    {
        IsValid = isValid;
        UserId = userId;
        Principal = principal;
        FailureReason = failureReason;
    }

    public static UserSessionResult Success(int userId, ClaimsPrincipal principal)
    {
        return new UserSessionResult(true, userId, principal, null);
    }

    public static UserSessionResult Invalid(string reason = "User is not authenticated.")
    {
        // An invalid result has UserId 0 and a null Principal, so callers must check IsValid
        // before using either.
        return new UserSessionResult(false, 0, null, reason);
    }
}
