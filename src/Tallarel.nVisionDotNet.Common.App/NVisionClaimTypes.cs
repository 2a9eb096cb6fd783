/*
 * Claim type names under which a user id and a session token are stored.
 */
namespace Tallarel.nVisionDotNet.Common.App;

public static class NVisionClaimTypes
{
    public const string UserId = "UserId";
    public const string SessionToken = "SessionToken";
}
