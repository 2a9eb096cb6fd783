/*
 * Holds the dependencies of the paged favorite reports query handler. These are the database
 * context, the call context that supplies the current user, a user permission service, a schedule
 * map service and a Mapster mapper. All of them are injected through the constructor and kept in
 * readonly fields.
 */
namespace Tallarel.nVisionDotNet.Reporting.App.Features.FavoriteReports.Queries.GetFavoriteReports;

using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Common.Contracts.Queries.Pagination;
using Tallarel.nVisionDotNet.Reporting.Contracts.FavoriteReports;
using Tallarel.nVisionDotNet.Common.App.Queries;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Reporting.App.Services;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Services;
using Microsoft.EntityFrameworkCore;
using MapsterMapper;
using Tallarel.nVisionDotNet.Reporting.Contracts.Common;

public sealed partial class GetFavoriteReportsQueryHandler : IQueryHandler<GetFavoriteReportsQuery, PageResult<FavoriteReportDto>>
{
    private readonly INVisionDbContext _dbContext;
    private readonly CallContext _callContext;
    private readonly IUserPermissionService userPermissionService;
    private readonly IReportScheduleMapService scheduleMapper;
    private readonly IMapper _mapper;

    /// <summary>
    /// Each argument is stored as given with no null checks, so a missing dependency shows up only
    /// when its field is first used.
    /// </summary>
    public GetFavoriteReportsQueryHandler(INVisionDbContext dbContext, CallContext callContext, IUserPermissionService userPermissionService, IReportScheduleMapService scheduleMapper, IMapper mapper)
    {
        _dbContext = dbContext;
        _callContext = callContext;
        this.userPermissionService = userPermissionService;
        this.scheduleMapper = scheduleMapper;
        this._mapper = mapper;
    }
}
