/*
 * Handles NotFoundException with a TErrorCode, sending a 404 whose JSON body carries the message,
 * code and additional data.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public sealed class NotFoundExceptionHandler<TErrorCode> : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(
        HttpContext httpContext,
        Exception exception,
        CancellationToken cancellationToken)
    {
        // Only the generic form matches here; the non-generic NotFoundException is left to its own
        // handler.
        if (exception is not NotFoundException<TErrorCode> notFoundException)
            return false;

        var response = new ErrorResponse<TErrorCode>
        {
            Detail = notFoundException.Message,
            Code = notFoundException.ErrorCode,
            Data = notFoundException.AdditionalData
        };

        httpContext.Response.StatusCode = StatusCodes.Status404NotFound;
        await httpContext.Response.WriteAsJsonAsync(response, cancellationToken);

        return true;
    }
}
