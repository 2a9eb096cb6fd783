namespace Tallarel.nVisionDotNet.Reporting.App.Settings;

/// <summary>
/// Bound from the configuration section named by SectionName.
/// </summary>
public class ReportingModuleSettings
{
    public const string SectionName = "ModuleSettings:Reporting";

    /// <summary>
    /// Maximum allowed size for a pre-uploaded HTML report, in mebibytes (MiB = 1024×1024 bytes).
    /// Override via appsettings <c>ModuleSettings:Reporting:MaxReportSizeMb</c>.
    /// </summary>
    public int MaxReportSizeMb { get; set; } = DefaultMaxReportSizeMb;

    /// <summary>
    /// Maximum allowed size for a pre-uploaded HTML report, in bytes.
    /// Derived from <see cref="MaxReportSizeMb"/>.
    /// </summary>
    public long MaxReportSizeBytes => MaxReportSizeMb * 1024L * 1024L;

    /// <summary>
    /// With this default, MaxReportSizeBytes is 100 × 1024 × 1024 = 104,857,600 bytes.
    /// </summary>
    public const int DefaultMaxReportSizeMb = 100;
}
