/*
 * Handles the non-generic NotFoundException, sending a 404 whose body comes from the exception's
 * own ToResponse conversion.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public sealed class NotFoundExceptionHandler : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
    {
        if (exception is not NotFoundException notFoundException)
            return false;

        httpContext.Response.StatusCode = StatusCodes.Status404NotFound;
        // The body shape is decided by ToResponse, not built field by field here.
        await httpContext.Response.WriteAsJsonAsync(notFoundException.ToResponse(), cancellationToken);

        return true;
    }
}
