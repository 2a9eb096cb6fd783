/*
 * Query for report template spaces, returned as a read-only collection of simple DTOs, with an
 * optional name that may stay null.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportTemplateSpaces;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportTemplateSpaces.Queries.GetReportTemplateSpaces;

public class GetReportTemplateSpacesQuery : IQuery<IReadOnlyCollection<ReportTemplateSpaceSimpleDto>>
{
    public string? Name { get; init; }
}
