/*
 * Lists the error codes the reporting contracts expose. Each member carries a DomainErrorCode
 * attribute naming the domain constant of the same name, so code that reads the attribute can map
 * between the two enums. Members are grouped by what they concern: templates, folders, spaces,
 * parameter sets, schedules, reports and favorites.
 */
using Tallarel.nVisionDotNet.Domain.Common;

namespace Tallarel.nVisionDotNet.Reporting.Contracts.Common;

/// <summary>
/// Members have no explicit values, so each one's integer is its position in declaration order.
/// Inserting or reordering members shifts the number of every later member, which matters wherever
/// the integer form is stored or sent.
/// </summary>
public enum ErrorCode
{
    /// <summary>
    /// The link to the domain code is the attribute argument, not the member name, so renaming a
    /// member keeps the mapping and editing the argument changes it.
    /// </summary>
    [DomainErrorCode(DomainErrorCodes.ReportTemplateNotFound)]
    ReportTemplateNotFound,
    [DomainErrorCode(DomainErrorCodes.ReportTemplateAccessDenied)]
    ReportTemplateAccessDenied,
    [DomainErrorCode(DomainErrorCodes.CannotDeleteTemplateBecauseItHasActiveSchedules)]
    CannotDeleteTemplateBecauseItHasActiveSchedules,
    [DomainErrorCode(DomainErrorCodes.CannotDeletePredefinedTemplate)]
    CannotDeletePredefinedTemplate,
    [DomainErrorCode(DomainErrorCodes.CannotEditPredefinedTemplate)]
    CannotEditPredefinedTemplate,


    [DomainErrorCode(DomainErrorCodes.ReportTemplateFolderNotFound)]
    ReportTemplateFolderNotFound,
    [DomainErrorCode(DomainErrorCodes.CannotDeleteFolderBecauseIsAssignedToReport)]
    CannotDeleteFolderBecauseIsAssignedToReport,
    [DomainErrorCode(DomainErrorCodes.CannotDeleteFolderBecauseIsAssignedSubfolder)]
    CannotDeleteFolderBecauseIsAssignedSubfolder,
    [DomainErrorCode(DomainErrorCodes.ReportTemplateFolderNameAlreadyExists)]
    ReportTemplateFolderNameAlreadyExists,
    [DomainErrorCode(DomainErrorCodes.ReportTemplateFolderNameAlreadyExistsInTargetLocation)]
    ReportTemplateFolderNameAlreadyExistsInTargetLocation,
    [DomainErrorCode(DomainErrorCodes.ParentReportTemplateFolderIsInDifferentSpace)]
    ParentReportTemplateFolderIsInDifferentSpace,
    [DomainErrorCode(DomainErrorCodes.ReportTemplateFolderCannotBeNestedMore)]
    ReportTemplateFolderCannotBeNestedMore,
    [DomainErrorCode(DomainErrorCodes.CannotMoveFolderWithPredefinedTemplates)]
    CannotMoveFolderWithPredefinedTemplates,
    [DomainErrorCode(DomainErrorCodes.CannotDeletePredefinedFolder)]
    CannotDeletePredefinedFolder,
    [DomainErrorCode(DomainErrorCodes.CannotEditPredefinedFolder)]
    CannotEditPredefinedFolder,


    [DomainErrorCode(DomainErrorCodes.ReportTemplateSpaceNotFound)]
    ReportTemplateSpaceNotFound,
    [DomainErrorCode(DomainErrorCodes.CannotDeleteSpaceBecauseIsAssignedToFolder)]
    CannotDeleteSpaceBecauseIsAssignedToFolder,
    [DomainErrorCode(DomainErrorCodes.ReportTemplateSpaceNameAlreadyExists)]
    ReportTemplateSpaceNameAlreadyExists,
    [DomainErrorCode(DomainErrorCodes.CannotDeletePredefinedSpace)]
    CannotDeletePredefinedSpace,


    [DomainErrorCode(DomainErrorCodes.ReportParameterSetNotFound)]
    ReportParameterSetNotFound,
    [DomainErrorCode(DomainErrorCodes.ReportParameterSetNameAlreadyExists)]
    ReportParameterSetNameAlreadyExists,


    [DomainErrorCode(DomainErrorCodes.ReportScheduleNotFound)]
    ReportScheduleNotFound,
    [DomainErrorCode(DomainErrorCodes.ReportScheduleNameAlreadyExists)]
    ReportScheduleNameAlreadyExists,
    [DomainErrorCode(DomainErrorCodes.ParameterValuesInvalid)]
    ParameterValuesInvalid,

    [DomainErrorCode(DomainErrorCodes.ReportNotFound)]
    ReportNotFound,
    [DomainErrorCode(DomainErrorCodes.ReportCannotBeRetried)]
    ReportCannotBeRetried,
    [DomainErrorCode(DomainErrorCodes.ReportCannotBeIgnored)]
    ReportCannotBeIgnored,
    [DomainErrorCode(DomainErrorCodes.ReportCannotBeCancelled)]
    ReportCannotBeCancelled,

    [DomainErrorCode(DomainErrorCodes.CannotAddHeaderFooterToFavorites)]
    CannotAddHeaderFooterToFavorites
}
