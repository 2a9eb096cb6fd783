/*
 * Serves the report designer endpoints only to callers meeting the ReportAdmin policy. Invoke and
 * GetLocalization forward to the DevExpress base controller, and GetDesignerModel opens a stored
 * layout by URL through the injected ReportStorageWebExtension before building the designer model.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DevExpress.AspNetCore.Reporting.ReportDesigner;
using DevExpress.AspNetCore.Reporting.ReportDesigner.Native.Services;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Common;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Controllers;

[Authorize("ReportAdmin")]
public sealed class ReportDesignerController : global::DevExpress.AspNetCore.Reporting.ReportDesigner.ReportDesignerController
{
    private readonly ReportStorageWebExtension _reportStorage;

    public ReportDesignerController(
        IReportDesignerMvcControllerService controllerService,
        ReportStorageWebExtension reportStorage
    )
        : base(controllerService)
    {
        _reportStorage = reportStorage;
    }

    [HttpGet]
    [HttpPost]
    [HttpOptions]
    public override Task<IActionResult> Invoke() => base.Invoke();

    [HttpGet("[action]")]
    [ResponseCache(Duration = int.MaxValue)]
    public override ActionResult GetLocalization() => base.GetLocalization();

    [HttpPost("[action]")]
    public async Task<IActionResult> GetDesignerModel(
        [FromForm] string? reportUrl,
        [FromServices] IReportDesignerModelBuilder reportDesignerModelBuilder
    )
    {
        if (!string.IsNullOrWhiteSpace(reportUrl))
        {
            // A null result, or the shared Array.Empty instance, leaves the builder on its default
            // report; that test compares by reference, so another zero-length array still reaches
            // LoadXtraReport, which returns a blank report.
            var layoutData = await _reportStorage.GetDataAsync(reportUrl);

            if (layoutData is not null && layoutData != Array.Empty<byte>())
            {
                var report = XtraReportHelper.LoadXtraReport(layoutData);
                reportDesignerModelBuilder.Report(report);
            }
        }

        var model = await reportDesignerModelBuilder.BuildModelAsync();

        // The URL is set after building, so the returned model carries the URL the layout was
        // requested with; a blank URL leaves the model's own value.
        if (!string.IsNullOrWhiteSpace(reportUrl))
        {
            model.ReportUrl = reportUrl;
        }

        return base.DesignerModel(model);
    }
}
