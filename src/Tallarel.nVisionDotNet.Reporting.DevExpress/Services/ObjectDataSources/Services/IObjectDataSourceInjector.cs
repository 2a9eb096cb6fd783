/*
 * Contract for a step that processes a loaded XtraReport.
 */
using DevExpress.XtraReports.UI;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Services.ObjectDataSources.Services;

internal interface IObjectDataSourceInjector
{
    void Process(XtraReport report);
}
