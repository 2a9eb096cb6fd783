/*
 * Shapes the error text returned to the query builder client. Unknown exceptions show their own
 * message only when DisplayMessageAllowed accepts their type, and a generic server error text
 * otherwise. For a FaultException the base message gets the most specific inner message appended,
 * or a localized data access text when nothing else is available.
 */
using Serilog;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Native.Web;
using DevExpress.DataAccess.Localization;
using DevExpress.XtraReports.Web.QueryBuilder.Services;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using Tallarel.nVisionDotNet.Reporting.DevExpress.ExceptionHandlers.Extensions;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.ExceptionHandlers;

/// <summary>
/// Designer exception handler for QueryBuilder functionality
/// </summary>
internal class CustomQueryBuilderExceptionHandler : QueryBuilderExceptionHandler
{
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

        if (ex is FaultException)
        {
            // Reaches two levels down when the inner exception is an AggregateException: for Fault
            // -> Aggregate[X] -> Y this yields Y's message, and if that is blank the Aggregate's
            // own message is used instead.
            var innnerMessage =
                (ex.InnerException as AggregateException)
                    ?.InnerExceptions.FirstOrDefault()
                    ?.InnerException?.Message;

            if (string.IsNullOrWhiteSpace(innnerMessage))
                innnerMessage = ex.InnerException?.Message;

            if (!string.IsNullOrWhiteSpace(innnerMessage))
                message = message + " " + innnerMessage;
            // With no inner exception nothing was appended, and the base text is the runtime's
            // default wording for FaultException, so it is swapped for a localized data access
            // string.
            if (
                message == "Exception of type 'DevExpress.DataAccess.Native.Web.FaultException' was thrown."
                && ex.InnerException == null
            )
            {
                message = DataAccessLocalizer.GetString(DataAccessStringId.StoredProcedureDesignerText);
            }
        }

        return message;
    }
}
