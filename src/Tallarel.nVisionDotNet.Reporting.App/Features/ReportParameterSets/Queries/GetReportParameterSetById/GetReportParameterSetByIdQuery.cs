/*
 * Requests one report parameter set by its Guid identifier, with a ReportParameterSetDto declared
 * as the query's result.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportParameterSets;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportParameterSets.Queries.GetReportParameterSetById;

public record GetReportParameterSetByIdQuery(Guid Id) : IQuery<ReportParameterSetDto>;
