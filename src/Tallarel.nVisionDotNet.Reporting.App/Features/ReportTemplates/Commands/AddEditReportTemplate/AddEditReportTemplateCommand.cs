/*
 * Request to create or update a report template identified by its Url, with the layout bytes and
 * target folder; returns the template's Url.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Commands.AddEditReportTemplate;

public sealed record AddEditReportTemplateCommand : ICommand<string>
{
    public required string Url { get; init; }

    public required string Name { get; init; }

    public required byte[] LayoutData { get; init; }
    
    public required Guid FolderId { get; init; }
    
    public string? Description { get; init; }
}
