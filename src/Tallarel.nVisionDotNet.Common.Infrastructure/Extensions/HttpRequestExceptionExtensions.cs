/*
 * Decides whether a failed HTTP request may succeed on retry: a missing status code counts as
 * transient, otherwise only 408, 429, 500, 502, 503 and 504 do, so a 404 or 501 is treated as
 * permanent.
 */
using System.Net;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;

public static class HttpRequestExceptionExtensions
{
    private static readonly HashSet<HttpStatusCode> TransientStatusCodes =
    [
        HttpStatusCode.RequestTimeout,
        HttpStatusCode.TooManyRequests,
        HttpStatusCode.InternalServerError,
        HttpStatusCode.BadGateway,
        HttpStatusCode.ServiceUnavailable,
        HttpStatusCode.GatewayTimeout
    ];

    public static bool IsTransientHttpRequestException(this HttpRequestException ex)
    {
        if (ex.StatusCode is null)
        {
            // Some network errors do not have HTTP status codes.
            // Those are considered transient.
            return true;
        }

        return TransientStatusCodes.Contains(ex.StatusCode.Value);
    }
}
