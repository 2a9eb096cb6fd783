namespace Tallarel.nVisionDotNet.Reporting.App.Localization;

/// <summary>
/// A class representing localization text key-value pairs for default report template description.
/// </summary>
/// <remarks>
/// All text resources, of the same group (class), should have a unique key identifier. 
/// Keys should also remain unchanged and be only added, in order to accurately support multiple languages.
/// </remarks>
public class ReportTemplateDescription
{
}
