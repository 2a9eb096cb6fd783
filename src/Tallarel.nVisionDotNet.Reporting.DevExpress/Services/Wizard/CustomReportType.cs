/*
 * Custom report type choices; the only member, NVisionReport, has value zero.
 */
namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.Wizard;

public enum CustomReportType
{
    NVisionReport
}
