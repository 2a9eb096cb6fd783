/*
 * Requests the folders of one space, optionally narrowed to a parent folder and to an exact name;
 * a null parent or blank name adds no filter.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Queries.GetReportTemplateFolders;

public record GetSpaceReportTemplateFoldersQuery :
    IQuery<IReadOnlyCollection<ReportTemplateFolderDto>>
{
    public Guid SpaceId { get; init; }
    public Guid? ParentId { get; init; }
    public string? Name { get; init; }
}
