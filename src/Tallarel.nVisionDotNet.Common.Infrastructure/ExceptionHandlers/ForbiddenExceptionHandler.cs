/*
 * Maps a ForbiddenException carrying a TErrorCode to a 403 response. Its message, code and
 * additional data go into the JSON body, and non-matching exceptions return false for the next
 * handler.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public class ForbiddenExceptionHandler<TErrorCode> : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(
        HttpContext httpContext,
        Exception exception,
        CancellationToken cancellationToken)
    {
        if (exception is not ForbiddenException<TErrorCode> forbiddenException)
            return false;

        var response = new ErrorResponse<TErrorCode>
        {
            Detail = forbiddenException.Message,
            Code = forbiddenException.ErrorCode,
            Data = forbiddenException.AdditionalData
        };

        // The status is set before writing, since it cannot change once the body has started
        // streaming.
        httpContext.Response.StatusCode = StatusCodes.Status403Forbidden;
        await httpContext.Response.WriteAsJsonAsync(response, cancellationToken);

        return true;
    }
}
