/*
 * Builds an XtraReport from serialized layout bytes; a zero-length array yields a blank report
 * instead of loading an empty stream.
 */
using DevExpress.XtraReports.UI;

namespace Tallarel.nVisionDotNet.Reporting.DevExpress.Common;

internal static class XtraReportHelper
{
    public static XtraReport LoadXtraReport(byte[] layoutData)
    {
        if (layoutData.Length == 0)
            return new XtraReport();

        using var memory = new MemoryStream(layoutData);

        var report = new XtraReport();
        report.LoadLayout(memory);

        return report;
    }
}
