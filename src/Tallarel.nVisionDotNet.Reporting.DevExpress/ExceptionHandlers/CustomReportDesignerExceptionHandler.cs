/*
 * Reports every unknown designer exception with its own message, plus its direct inner exception's
 * message after a space when that is not blank; deeper inner exceptions are left out.
 */
using DevExpress.XtraReports.Web.ReportDesigner.Services;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.ExceptionHandlers;

/// <summary>
/// Designer exception handler
/// </summary>
internal class CustomReportDesignerExceptionHandler : ReportDesignerExceptionHandler
{
    public override string GetUnknownExceptionMessage(Exception ex)
    {
        var detailedMessage = ex.Message;

        if (!string.IsNullOrWhiteSpace(ex.InnerException?.Message))
        {
            detailedMessage += " " + ex.InnerException.Message;
        }

        return detailedMessage;
    }
}
