/*
 * Allows an exception's own message to reach clients only for NotFound, ApplicationRule, Conflict
 * and Forbidden exceptions, subclasses included.
 */
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.ExceptionHandlers.Extensions;

internal static class ExceptionExtensions
{
    public static bool DisplayMessageAllowed(this Exception exception)
    {
        return exception switch
        {
            NotFoundException => true,
            ApplicationRuleException => true,
            ConflictException => true,
            ForbiddenException => true,
            _ => false,
        };
    }
}
