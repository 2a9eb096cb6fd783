/*
 * Declares the Reporting domain's error codes as string constants, plus an attribute that tags a
 * field with one code so a contract error code can be matched to its domain counterpart.
 */
namespace Tallarel.nVisionDotNet.Domain.Common;

/// <summary>
/// Marks a contract error code with the domain error code it stands for.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class DomainErrorCodeAttribute(string code) : Attribute
{
    /// <summary>
    /// Set once from the constructor argument; AttributeUsage allows the attribute only on fields,
    /// and because AllowMultiple stays false, at most once per field.
    /// </summary>
    public string Code { get; } = code;
}

/// <summary>
/// The Reporting domain's error codes; each value is its own name.
/// </summary>
public static class DomainErrorCodes
{
    /// <summary>
    /// Each value is its constant's own name through nameof: ReportTemplateNotFound holds the text
    /// ReportTemplateNotFound, so renaming a constant changes its text too. As const values, they
    /// are copied into the assemblies that use them at compile time, so those assemblies must be
    /// rebuilt after a change.
    /// </summary>
    public const string ReportTemplateNotFound = nameof(ReportTemplateNotFound);
    public const string ReportTemplateAccessDenied = nameof(ReportTemplateAccessDenied);
    public const string CannotDeleteTemplateBecauseItHasActiveSchedules = nameof(CannotDeleteTemplateBecauseItHasActiveSchedules);
    public const string CannotDeletePredefinedTemplate = nameof(CannotDeletePredefinedTemplate);
    public const string CannotEditPredefinedTemplate = nameof(CannotEditPredefinedTemplate);
    /// <summary>
    /// Folder codes cover lookup, name clashes in place and in the target location, a space
    /// mismatch, nesting depth and predefined folders.
    /// </summary>
    public const string ReportTemplateFolderNotFound = nameof(ReportTemplateFolderNotFound);
    public const string CannotDeleteFolderBecauseIsAssignedToReport = nameof(CannotDeleteFolderBecauseIsAssignedToReport);
    public const string CannotDeleteFolderBecauseIsAssignedSubfolder = nameof(CannotDeleteFolderBecauseIsAssignedSubfolder);
    public const string ReportTemplateFolderNameAlreadyExists = nameof(ReportTemplateFolderNameAlreadyExists);
    public const string ReportTemplateFolderNameAlreadyExistsInTargetLocation = nameof(ReportTemplateFolderNameAlreadyExistsInTargetLocation);
    public const string ParentReportTemplateFolderIsInDifferentSpace = nameof(ParentReportTemplateFolderIsInDifferentSpace);
    public const string ReportTemplateFolderCannotBeNestedMore = nameof(ReportTemplateFolderCannotBeNestedMore);
    public const string CannotMoveFolderWithPredefinedTemplates = nameof(CannotMoveFolderWithPredefinedTemplates);
    public const string CannotDeletePredefinedFolder = nameof(CannotDeletePredefinedFolder);
    public const string CannotEditPredefinedFolder = nameof(CannotEditPredefinedFolder);
    /// <summary>
    /// Space, parameter set and schedule codes follow, each with its not-found case and, except for
    /// the space's delete rules, a name clash.
    /// </summary>
    public const string ReportTemplateSpaceNotFound = nameof(ReportTemplateSpaceNotFound);
    public const string CannotDeleteSpaceBecauseIsAssignedToFolder = nameof(CannotDeleteSpaceBecauseIsAssignedToFolder);
    public const string ReportTemplateSpaceNameAlreadyExists = nameof(ReportTemplateSpaceNameAlreadyExists);
    public const string CannotDeletePredefinedSpace = nameof(CannotDeletePredefinedSpace);
    public const string ReportParameterSetNotFound = nameof(ReportParameterSetNotFound);
    public const string ReportParameterSetNameAlreadyExists = nameof(ReportParameterSetNameAlreadyExists);
    public const string ReportScheduleNotFound = nameof(ReportScheduleNotFound);
    public const string ReportScheduleNameAlreadyExists = nameof(ReportScheduleNameAlreadyExists);
    public const string ParameterValuesInvalid = nameof(ParameterValuesInvalid);
    /// <summary>
    /// Report codes cover lookup and the retry, ignore and cancel actions.
    /// </summary>
    public const string ReportNotFound = nameof(ReportNotFound);
    public const string ReportCannotBeRetried = nameof(ReportCannotBeRetried);
    public const string ReportCannotBeIgnored = nameof(ReportCannotBeIgnored);
    public const string ReportCannotBeCancelled = nameof(ReportCannotBeCancelled);
    public const string CannotAddHeaderFooterToFavorites = nameof(CannotAddHeaderFooterToFavorites);
}
