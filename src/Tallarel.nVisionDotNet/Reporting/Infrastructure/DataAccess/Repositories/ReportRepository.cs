/*
 * Provides Report persistence for the reporting module by reusing the generic repository over
 * NVisionDbContext with Guid keys, and exposes it as IReportRepository without adding members.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using MapsterMapper;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Repositories;

internal sealed class ReportRepository : GenericRepository<Report, Guid, NVisionDbContext>, IReportRepository
{
    public ReportRepository(
        IMapper mapper,
        NVisionDbContext dbContext)
        : base(mapper, dbContext)
    {

    }
}
