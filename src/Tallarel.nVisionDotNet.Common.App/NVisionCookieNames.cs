/*
 * The name of the cookie that carries the session token.
 */
namespace Tallarel.nVisionDotNet.Common.App;

public static class NVisionCookieNames
{
    public const string SessionToken = "nVisionSessionToken";
}
