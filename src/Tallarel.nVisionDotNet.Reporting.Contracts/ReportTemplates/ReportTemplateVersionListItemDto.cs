/*
 * Immutable entry for one version of a report template: its number, creation time and creator.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public class ReportTemplateVersionListItemDto
{
    public required int VersionNumber { get; init; }

    public required DateTime CreatedDate { get; init; }

    /// <summary>
    /// Required yet nullable, so the id may be null while CreatedByName must still be given.
    /// </summary>
    public required int? CreatedBy { get; init; }

    public required string CreatedByName { get; init; }
}
