/*
 * Maps an UnauthorizedException to a bare 401 response with no body.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public sealed class UnauthorizedAccessExceptionHandler
    : IExceptionHandler
{
    public ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
    {
        if (exception is not UnauthorizedException)
            return new ValueTask<bool>(result: false);

        // Only the status is set and nothing is awaited, so the result is returned as a completed
        // ValueTask.
        httpContext.Response.StatusCode = StatusCodes.Status401Unauthorized;

        return new ValueTask<bool>(result: true);
    }
}
