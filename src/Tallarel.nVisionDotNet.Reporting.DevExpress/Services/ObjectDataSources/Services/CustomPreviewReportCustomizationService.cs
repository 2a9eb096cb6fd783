/*
 * Hooks into report preview so each previewed report has its object data sources replaced by the
 * injected IObjectDataSourceInjector before it is shown.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.ReportDesigner.Services;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal class CustomPreviewReportCustomizationService(IObjectDataSourceInjector objectDataSourceInjector) : PreviewReportCustomizationService
{
    private readonly IObjectDataSourceInjector _objectDataSourceInjector = objectDataSourceInjector;

    public override void CustomizeReport(XtraReport report)
    {
        _objectDataSourceInjector.Process(report);
    }

    /// <summary>
    /// The async override only runs the synchronous path and then awaits a task that has already
    /// completed.
    /// </summary>
    public override async Task CustomizeReportAsync(XtraReport report)
    {
        CustomizeReport(report);
        await Task.CompletedTask;
    }
}
