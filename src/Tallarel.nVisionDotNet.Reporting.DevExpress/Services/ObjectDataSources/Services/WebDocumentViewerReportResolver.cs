/*
 * Loads a stored report layout for the web document viewer by its entry name and injects object
 * data source instances before the viewer receives the report.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using DevExpress.XtraReports.Web.WebDocumentViewer;
using System.IO;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal class WebDocumentViewerReportResolver(ReportStorageWebExtension reportStorageWebExtension, IObjectDataSourceInjector objectDataSourceInjector) : IWebDocumentViewerReportResolver
{
    private readonly IObjectDataSourceInjector _objectDataSourceInjector = objectDataSourceInjector;
    private readonly ReportStorageWebExtension _reportStorageWebExtension = reportStorageWebExtension;

    public XtraReport Resolve(string reportEntry)
    {
        byte[] report = _reportStorageWebExtension.GetData(reportEntry);
        using var stream = new MemoryStream(report);
        var reportInstance =  XtraReport.FromStream(stream, true);
        // Injection runs on the freshly loaded instance, replacing any data sources that are still
        // plain types.
        _objectDataSourceInjector.Process(reportInstance);

        return reportInstance;
    }
}
