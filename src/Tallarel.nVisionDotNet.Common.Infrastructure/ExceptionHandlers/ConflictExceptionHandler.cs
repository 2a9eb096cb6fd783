/*
 * Turns a ConflictException carrying a TErrorCode into a 409 response. The JSON body holds the
 * message, code and additional data, and other exceptions are declined with false.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public class ConflictExceptionHandler<TErrorCode> : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
    {
        if (exception is not ConflictException<TErrorCode> conflictException)
            return false;

        var response = new ErrorResponse<TErrorCode>
        {
            Detail = conflictException.Message,
            Code = conflictException.ErrorCode,
            Data = conflictException.AdditionalData
        };

        // 409 here, rather than the 422 used for rule failures, marks a clash with the current
        // state of a resource.
        httpContext.Response.StatusCode = StatusCodes.Status409Conflict;
        await httpContext.Response.WriteAsJsonAsync(response, cancellationToken);

        return true;
    }
}
