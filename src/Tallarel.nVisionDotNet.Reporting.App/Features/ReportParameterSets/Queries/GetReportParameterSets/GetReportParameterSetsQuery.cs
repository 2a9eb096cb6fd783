/*
 * Carries the inputs of a query that returns a read-only collection of simple report parameter set
 * DTOs: the template identifier and an optional name.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Queries.GetReportParameterSets;

public class GetReportParameterSetsQuery : IQuery<IReadOnlyCollection<ReportParameterSetSimpleDto>>
{
    public Guid TemplateId { get; init; }

    public string? Name { get; init; }
}
