/*
 * Immutable summary of one report template for listings, with FolderId always set and Description
 * optional.
 */
namespace Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

public sealed class ReportTemplateListItemDto
{
    public required Guid Id { get; init; }

    public required string Url { get; init; }

    public required string Name { get; init; }

    public required Guid FolderId { get; init; }

    public string? Description { get; init; }

    /// <summary>
    /// Stays false when an initializer omits it.
    /// </summary>
    public bool IsPredefined { get; init; } = false;
}
