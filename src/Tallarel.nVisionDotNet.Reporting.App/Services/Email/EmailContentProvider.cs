/*
 * Builds the subject and HTML body of the email that delivers a finished report for a schedule.
 * Saved parameter values are read from the report's JSON and turned into display rows by the
 * layout service, using the template version's layout data. The rows, the schedule name and
 * description, and a generation date are packed into a ReportEmailModel. That model feeds both the
 * HTML template render and the localized subject line.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Templates;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.App.Services.Email.Models;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets.SavedValues;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Services.Email;

public sealed class EmailContentProvider(
    IEmailTemplateRenderer<EmailContentProvider> renderer,
    IStringLocalizer<EmailTemplateText> localizer,
    ILayoutService layoutService,
    ILogger<EmailContentProvider> logger)
    : IEmailContentProvider
{
    public async Task<(string Subject, string Content)> GetReportDeliveryMailAsync(Report report,
        ReportSchedule reportSchedule)
    {
        // A report with no parameter JSON, or JSON that yields null, falls back to an empty
        // collection, so the email simply lists no parameters.
        var reportParameterSnapshots =
            report.ParametersJson?.DeserializeParameterSnapshots(logger) ??
            [];

        var layoutData = report.TemplateVersion?.LayoutData;
        var parameterKy = layoutService.GetParameterDescriptions(layoutData, reportParameterSnapshots);


        // The date uses the completion time, or the current time if there is none. It is shown in
        // the server's local time zone, so a completion shortly before midnight UTC can show the
        // next day on a server ahead of UTC. Each parameter row takes the inner Key and Value of a
        // description's Value, in the order the layout service returns them.
        var model = new ReportEmailModel
        {
            ReportScheduleName = reportSchedule.Name,
            ReportScheduleDescription = reportSchedule.Description,
            ReportGeneratedDate = TimeZoneInfo
                .ConvertTimeFromUtc((report.CompletedDate ?? DateTime.UtcNow).ToUtc(), TimeZoneInfo.Local)
                .ToString("yyyy-MM-dd"),
            Parameters = parameterKy.Select(x => new EmailReportParameter { Key = x.Value.Key, Value = x.Value.Value })
                .ToArray()
        };

        var content = await renderer.RenderAsync("Templates.ReportDelivery.html", model, localizer);

        // The subject is translated with the same localizer and model that the body was rendered
        // with.
        var tools = new EmailTemplateTools(localizer, model);
        return (tools.Translate("ReportDelivery.Title"), content);
    }
}
