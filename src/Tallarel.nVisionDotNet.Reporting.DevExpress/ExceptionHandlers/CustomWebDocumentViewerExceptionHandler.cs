/*
 * Turns document viewer failures into client messages. Unknown exceptions use the same
 * DisplayMessageAllowed type filter as the query builder handler. Known exceptions start from the
 * base message and are refined by type: a timeout gets localized text, and a document creation
 * failure caused by SQL execution gets either a localized SQL timeout text or, for ReportAdmin
 * callers only, the SQL error appended. An aggregate failure wrapping a ForbiddenException shows
 * that exception's message. FindException walks the inner chain to locate these causes.
 */
using DevExpress.DataAccess.Native.Sql;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using Microsoft.Extensions.Localization;
using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.DevExpress.ExceptionHandlers.Extensions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.ExceptionHandlers;

/// <summary>
/// Designer exception handler for WebDocumentViewer functionality
/// </summary>
internal class CustomWebDocumentViewerExceptionHandler : WebDocumentViewerExceptionHandler
{
    private readonly IStringLocalizer<ExceptionMessage> _localizer;

    private readonly ICallContextAccessor _callContextAccessor;

    public CustomWebDocumentViewerExceptionHandler(
        IStringLocalizer<ExceptionMessage> localizer,
        ICallContextAccessor callContextAccessor
    )
    {
        _localizer = localizer;
        _callContextAccessor = callContextAccessor;
    }

    public override string GetUnknownExceptionMessage(Exception ex)
    {
        if (ex.DisplayMessageAllowed())
        {
            return ex.Message;
        }

        return "Internal Server Error";
    }

    public override string GetExceptionMessage(Exception ex)
    {
        var message = base.GetExceptionMessage(ex);

        if (ex is TimeoutException)
        {
            message = _localizer.GetStringValue("ReportGeneratingTimeout");
        }
        else if (ex is DocumentCreationException)
        {
            // Starts at the inner exception: for DocumentCreation -> X -> SqlExecution, X is
            // tested at depth 0 and the SQL exception is found at depth 1.
            var sqlException = FindException<SqlExecutionException>(
                ex.InnerException,
                10
            );

            if (sqlException != null)
            {
                var isTimeoutException = FindException<TimeoutException>(
                    sqlException.InnerException,
                    10
                );

                if (isTimeoutException != null)
                {
                    message = _localizer.GetStringValue(
                        "ReportSqlQueryExecutionTimeout"
                    );
                }
                else
                {
                    // Callers without a call context count as non-admin and keep only the base
                    // message, so SQL details are not shown to them.
                    var hasAdminRole = _callContextAccessor.CallContext?.HasRole("ReportAdmin") ?? false;

                    if (hasAdminRole)
                    {
                        message = $"{message} {sqlException.Message}";
                    }
                }
            }
        }
        else if (ex is AggregateException)
        {
            // Only the InnerException chain is followed; for an AggregateException that property
            // is its first inner exception, so any later ones in the collection are not examined.
            var forbiddenException = FindException<ForbiddenException>(
                ex.InnerException,
                10
            );

            if (forbiddenException != null)
            {
                message = forbiddenException.Message;
            }
        }

        return message;
    }

    /// <summary>
    /// Follows InnerException links recursively and returns the first exception of type T. With
    /// maxDepth 10, depths 0 to 9 are tested, which covers the starting exception and nine inner
    /// levels. A null link or reaching the limit returns null.
    /// </summary>
    private T? FindException<T>(Exception? exception, int maxDepth = 10, int currentDepth = 0)
        where T : Exception
    {
        if (exception == null || currentDepth >= maxDepth)
        {
            return null;
        }

        if (exception is T matchingException)
        {
            return matchingException;
        }

        return FindException<T>(exception.InnerException, maxDepth, currentDepth + 1);
    }
}
