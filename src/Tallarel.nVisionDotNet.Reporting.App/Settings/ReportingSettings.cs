/*
 * Holds the ViewsCurrentVersion timestamp setting for reporting.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Settings;

public class ReportingSettings
{
    public DateTime ViewsCurrentVersion { get; set; }
}
