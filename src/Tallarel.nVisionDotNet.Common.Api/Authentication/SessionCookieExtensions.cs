/*
 * Writes and removes the session token cookie on an HTTP response. Both methods build their
 * options from one helper, so the delete carries the same path and flags as the cookie it removes.
 * The Secure flag follows whether the incoming request used HTTPS.
 */
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Api.Authentication;

public static class SessionCookieExtensions
{
    private const string SessionCookieName = "nVisionSessionToken";

    public static void SetSessionCookie(this HttpResponse response, HttpRequest request, string token)
    {
        response.Cookies.Append(SessionCookieName, token, BuildCookieOptions(request));
    }

    public static void ClearSessionCookie(this HttpResponse response, HttpRequest request)
    {
        response.Cookies.Delete(SessionCookieName, BuildCookieOptions(request));
    }

    private static CookieOptions BuildCookieOptions(HttpRequest request)
    {
        return new CookieOptions
        {
            HttpOnly = true,
            Secure = request.IsHttps,
            SameSite = SameSiteMode.Strict,
            Path = "/",
            IsEssential = true
        };
    }
}
