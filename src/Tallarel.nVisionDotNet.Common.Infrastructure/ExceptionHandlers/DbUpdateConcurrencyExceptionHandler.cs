/*
 * Converts an EF Core DbUpdateConcurrencyException, raised when a save affects fewer rows than
 * expected, into a 409 response. The body is a fixed message and code.
 */
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public class DbUpdateConcurrencyExceptionHandler : IExceptionHandler
{
    /// <summary>
    /// Public, so clients and other code can compare against the same code string.
    /// </summary>
    public const string ConcurrencyConflict = "ConcurrencyConflict";

    public async ValueTask<bool> TryHandleAsync(
        HttpContext httpContext,
        Exception exception,
        CancellationToken cancellationToken)
    {
        if (exception is not DbUpdateConcurrencyException)
            return false;

        httpContext.Response.StatusCode = StatusCodes.Status409Conflict;
        // An anonymous object is serialized here, so the body has Message and Code fields rather
        // than the ErrorResponse shape.
        await httpContext.Response.WriteAsJsonAsync(new
        {
            Message = "The record was modified by another request. Please reload and try again.",
            Code = ConcurrencyConflict
        }, cancellationToken);

        return true;
    }
}
