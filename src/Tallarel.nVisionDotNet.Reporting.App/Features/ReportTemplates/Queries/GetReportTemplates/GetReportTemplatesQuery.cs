/*
 * Holds optional criteria for listing report templates, each of which may be left null: a URL, a
 * name, a folder identifier and a space identifier.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplates;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplates.Queries.GetReportTemplates;

public class GetReportTemplatesQuery : IQuery<IReadOnlyCollection<ReportTemplateSimpleDto>>
{
    public string? Url { get; init; }

    public string? Name { get; init; }

    public Guid? FolderId { get; init; }

    public Guid? SpaceId { get; init; }
}
