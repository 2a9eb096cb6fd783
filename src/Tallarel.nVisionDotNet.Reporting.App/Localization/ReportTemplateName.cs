namespace Tallarel.nVisionDotNet.Reporting.App.Localization;

/// <summary>
/// A class representing localization text key-value pairs for default report template name.
/// </summary>
/// <remarks>
/// All text resources, of the same group (class), should have a unique key identifier. 
/// Keys should also remain unchanged and be only added, in order to accurately support multiple languages.
/// </remarks>
public class ReportTemplateName
{
    /// <summary>
    /// The value is the constant's own name and serves as a lookup key, so it must not be renamed.
    /// </summary>
    public const string CustomCopySuffix = nameof(CustomCopySuffix);
}
