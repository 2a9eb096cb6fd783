/*
 * Turns an ApplicationRuleException whose error code is of type TErrorCode into a 422 response.
 * The JSON body carries its message, code and additional data.
 */
using Tallarel.nVisionDotNet.Common.App.Exceptions;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;

public class ApplicationRuleExceptionHandler<TErrorCode> : IExceptionHandler
{
    public async ValueTask<bool> TryHandleAsync(HttpContext httpContext, Exception exception, CancellationToken cancellationToken)
    {
        // Returning false lets the next registered handler try. An exception built with a
        // different type argument does not match this pattern.
        if (exception is not ApplicationRuleException<TErrorCode> applicationRuleException)
            return false;

        var response = new ErrorResponse<TErrorCode>
        {
            Detail = applicationRuleException.Message,
            Code = applicationRuleException.ErrorCode,
            Data = applicationRuleException.AdditionalData
        };

        httpContext.Response.StatusCode = StatusCodes.Status422UnprocessableEntity;
        await httpContext.Response.WriteAsJsonAsync(response, cancellationToken);

        return true;
    }
}
