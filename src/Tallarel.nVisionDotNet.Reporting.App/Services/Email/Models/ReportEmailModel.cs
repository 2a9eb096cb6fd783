/*
 * Data the report delivery template renders: schedule name and description, the preformatted date,
 * and the parameter rows.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Services.Email.Models;

public sealed class ReportEmailModel
{
    public required string ReportScheduleName { get; init; }

    public string? ReportScheduleDescription { get; init; }

    public required string ReportGeneratedDate { get; init; }

    public required EmailReportParameter[] Parameters { get; init; }
}
