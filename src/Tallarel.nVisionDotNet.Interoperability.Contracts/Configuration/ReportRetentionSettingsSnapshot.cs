namespace Tallarel.nVisionDotNet.Interoperability.Contracts.Configuration;

/// <summary>
/// Effective report retention configuration (SSOT in nSmart <c>_configuration</c>).
/// </summary>
public sealed record ReportRetentionSettingsSnapshot(
    bool Enabled,
    int RetentionDays);
