/*
 * Report settings wrapper whose Reports part may be null; the retention values default to false
 * and 0.
 */
namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;

public class GetReportsSettingsResponse
{
    public ReportsSettings? Reports { get; set; }
}

public class ReportsSettings
{
    public bool RetentionEnabled { get; set; }
    public int RetentionDays { get; set; }
}
