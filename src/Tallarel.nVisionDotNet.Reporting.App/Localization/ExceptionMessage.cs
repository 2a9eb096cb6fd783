namespace Tallarel.nVisionDotNet.Reporting.App.Localization;

/// <summary>
/// A class representing localization text key-value pairs for the exception error messages.
/// </summary>
/// <remarks>
/// All text resources, of the same group (class), should have a unique key identifier. 
/// Keys should also remain unchanged and be only added, in order to accurately support multiple languages.
/// </remarks>
public class ExceptionMessage
{
    /// <summary>
    /// Each key's value equals its own name, so renaming a constant changes the lookup key for
    /// every language.
    /// </summary>
    public const string ReportTemplateNotFound = nameof(ReportTemplateNotFound);
    public const string ReportTemplateAccessDenied = nameof(ReportTemplateAccessDenied);
    public const string ReportGeneratingTimeout = nameof(ReportGeneratingTimeout);
    public const string ReportSqlQueryExecutionTimeout = nameof(ReportSqlQueryExecutionTimeout);
    public const string ReportTemplateNotFoundByUrl = nameof(ReportTemplateNotFoundByUrl);
    public const string ReportTemplateSpaceNotFoundForTemplateUrl = nameof(ReportTemplateSpaceNotFoundForTemplateUrl);
    public const string UserDoesNotBelongToGroupsOfReportTemplateSpaceOfReportTemplateWithUrl = nameof(UserDoesNotBelongToGroupsOfReportTemplateSpaceOfReportTemplateWithUrl);
}
