/*
 * Query object with an optional parent folder id and a name, answered with a read-only collection
 * of report template folder DTOs.
 */
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateFolders.Queries.GetReportTemplateFolders;

public record GetReportTemplateFoldersQuery : IQuery<IReadOnlyCollection<ReportTemplateFolderDto>>
{
    public Guid? ParentId { get; init; }
    public string Name { get; init; }
}
