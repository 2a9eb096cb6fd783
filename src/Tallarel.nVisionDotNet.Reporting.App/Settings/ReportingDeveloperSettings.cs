namespace Tallarel.nVisionDotNet.Reporting.App.Settings;

/// <summary>
/// Holds developer-level settings for the Reporting module.
/// </summary>
public class ReportingDeveloperSettings
{
    /// <summary>
    /// When true, predefined templates can be edited.
    /// </summary>
    public bool AllowEditingPredefinedTemplates { get; set; } = false;
}
