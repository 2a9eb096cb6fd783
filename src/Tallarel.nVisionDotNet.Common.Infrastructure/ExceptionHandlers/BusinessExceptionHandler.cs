/*
 * Maps a BusinessException, including derived types, to a 422 response whose JSON body holds only
 * the exception message. Any other exception is declined with false.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Tallarel.nVisionDotNet.Common.Domain.Exceptions;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public sealed class BusinessExceptionHandler : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
    {
        if (exception is not BusinessException businessException)
            return false;

        // Unlike the coded handlers, this sets no error code or data; only Detail is filled.
        var response = new SimpleErrorResponse
        {
            Detail = businessException.Message
        };

        httpContext.Response.StatusCode = StatusCodes.Status422UnprocessableEntity;
        await httpContext.Response.WriteAsJsonAsync(response, cancellationToken);

        return true;
    }
}
