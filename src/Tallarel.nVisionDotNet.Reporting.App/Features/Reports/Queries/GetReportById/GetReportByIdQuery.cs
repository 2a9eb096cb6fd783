/*
 * Query for a single report by its ID, typed to return a nullable ReportDto.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.Reports;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Queries.GetReportById;

public record GetReportByIdQuery(Guid Id) : IQuery<ReportDto?>;
