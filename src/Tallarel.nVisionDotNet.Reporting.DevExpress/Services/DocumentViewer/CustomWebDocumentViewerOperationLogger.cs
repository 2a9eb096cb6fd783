/*
 * Hooks document viewer operations to enforce template access and record events. Opening and
 * building a report both send a ValidateReportTemplateAccessCommand for the report URL. Before
 * building, the report's language parameter is applied and its SQL parameters are translated. When
 * the current template context carries an Id, data fetches and exports are written to the event
 * log, and each export gets a timestamped default file name.
 */
using Tallarel.nVisionDotNet.Domain.Aggregates;
using Tallarel.nVisionDotNet.Domain.ReportTemplates.Events;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.ValidateReportTemplateAccess;
using Tallarel.nVisionDotNet.Reporting.App.Localization;
using Tallarel.nVisionDotNet.Reporting.App.Services.EventLogs;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using MediatR;
using Microsoft.Extensions.Localization;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.DocumentViewer;

internal class CustomWebDocumentViewerOperationLogger : WebDocumentViewerOperationLogger
{
    private readonly IStringLocalizer<ReportTemplateLayout> _localizer;
    private readonly IReportTemplateContext _reportTemplateContext;
    private readonly IMediator _mediator;
    private readonly IEventLogService _eventLogService;

    public CustomWebDocumentViewerOperationLogger(
        IStringLocalizer<ReportTemplateLayout> localizer,
        IReportTemplateContext reportTemplateContext,
        IMediator mediator,
        IEventLogService eventLogService)
    {
        _localizer = localizer;
        _reportTemplateContext = reportTemplateContext;
        _mediator = mediator;
        _eventLogService = eventLogService;
    }

    /// <summary>
    /// The access check runs before the base call, so an exception from it stops the report from
    /// opening.
    /// </summary>
    public override void ReportOpening(string reportId, string reportUrl, string documentId, XtraReport report)
    {
        ValidateReportTemplateAccessAsync(reportUrl).WaitTask();
        base.ReportOpening(reportId, reportUrl, documentId, report);
    }

    public override Action BuildStarting(string reportId, string reportUrl,
        XtraReport report, ReportBuildProperties buildProperties)
    {
        // Localization is applied only when the language parameter has a non-blank value. SQL
        // parameters are translated every time, even when the language is null.
        var language = report.GetLanguageParameter()?.Value?.ToString();
        if (!string.IsNullOrWhiteSpace(language))
        {
            report.ApplyLocalization(language);
        }

        report.TranslateSqlParameters(_localizer, language);
        return base.BuildStarting(reportId, reportUrl, report, buildProperties);
    }

    public override async Task BuildStartedAsync(string reportId, string reportUrl, string documentId, ReportBuildProperties buildProperties)
    {
        // Access is checked again at build time, before any event is logged.
        await ValidateReportTemplateAccessAsync(reportUrl);
        // With no Id in the template context, nothing is logged for this build.
        if (_reportTemplateContext.Id != null)
        {
            await AddEventLogAsync(new ReportTemplateDataFetchedEvent(
                _reportTemplateContext.Id.Value, _reportTemplateContext.Name, documentId, buildProperties.Parameters)
            );
        }
        await base.BuildStartedAsync(reportId, reportUrl, documentId, buildProperties);
    }

    public override ExportedDocument ExportDocumentStarting(string documentId, string asyncExportOperationId,
        string format, global::DevExpress.XtraPrinting.ExportOptions options,
        global::DevExpress.XtraPrinting.PrintingSystemBase printingSystem, Func<ExportedDocument> doExportSynchronously)
    {
        if (_reportTemplateContext.Id != null)
        {
            // The export event is logged and waited on before the file name changes and the base
            // export runs.
            AddEventLogAsync(new ReportTemplateExportedEvent(
                _reportTemplateContext.Id.Value, _reportTemplateContext.Name, documentId, format
            )).WaitTask();
        }

        // Prefixes the existing default name with the local time in yyyy-MM-dd_HH-mm form,
        // followed by an underscore.
        options.PrintPreview.DefaultFileName = $"{DateTime.Now:yyyy-MM-dd_HH-mm}_{options.PrintPreview.DefaultFileName}";
        return base.ExportDocumentStarting(documentId, asyncExportOperationId, format, options, printingSystem, doExportSynchronously);
    }

    private async Task AddEventLogAsync(IReportingDomainEvent domainEvent)
    {
        // Each event is saved right after it is added, so every logged operation is persisted on
        // its own.
        await _eventLogService.AddAsync(domainEvent);
        await _eventLogService.SaveAsync();
    }

    private async Task ValidateReportTemplateAccessAsync(string reportUrl)
    {
        await _mediator.Send(new ValidateReportTemplateAccessCommand(reportUrl));
    }
}
