/*
 * Turns a FluentValidation ValidationException into a 400 response whose body lists the error
 * messages grouped by property name, along with the exception message.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using FluentValidation;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using System.Linq;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public sealed class ValidationExceptionHandler : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(
        HttpContext httpContext,
        Exception exception,
        CancellationToken cancellationToken)
    {
        if (exception is not ValidationException validationException)
            return false;

        // Errors are grouped by PropertyName; for example, two failures on Name and one on Age
        // give {"Name": [m1, m2], "Age": [m3]}. Messages keep their original order within each
        // key.
        var response = new ValidationExceptionResponse
        {
            Detail = validationException.Message,
            Errors = validationException.Errors
                .GroupBy(x => x.PropertyName)
                .ToDictionary(
                    x => x.Key,
                    x => x.Select(e => e.ErrorMessage).ToArray())
        };

        // 400 rather than 422 marks malformed input, as distinct from the rule failures handled
        // elsewhere.
        httpContext.Response.StatusCode = StatusCodes.Status400BadRequest;
        await httpContext.Response.WriteAsJsonAsync(response, cancellationToken);

        return true;
    }
}
