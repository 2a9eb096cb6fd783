/*
 * Loads a single report schedule by id, together with its template, and turns it into a DTO
 * through the shared map service. The handler keeps no state and reads only once from the
 * database.
 */
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Common.Exceptions;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Queries.GetReportScheduleById;

public sealed class GetReportScheduleByIdQueryHandler(
    INVisionDbContext dbContext,
    IReportScheduleMapService mapper) : IQueryHandler<GetReportScheduleByIdQuery, ReportScheduleDto>
{
    public async Task<ReportScheduleDto> Handle(
        GetReportScheduleByIdQuery request,
        CancellationToken cancellationToken)
    {
        // When no row matches, a NotFoundException is thrown that holds the id, the
        // ReportScheduleNotFound code and a message, so the handler never returns null.
        var entity = await dbContext.ReportSchedules
            .Include(x => x.Template)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken)
                     ?? throw new NotFoundException(
                         request.Id,
                         ErrorCode.ReportScheduleNotFound,
                         $"Report schedule with ID {request.Id} not found.");

        // Mapping may run its own async work, so the token is passed on.
        return await mapper.MapAsync(entity, cancellationToken);
    }
}
