/*
 * A request for one report schedule, found by its id and answered with a schedule DTO.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Queries;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Queries.GetReportScheduleById;

public record GetReportScheduleByIdQuery(
    Guid Id) : IQuery<ReportScheduleDto>;
