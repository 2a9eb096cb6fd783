/*
 * Repository contract for reports keyed by string. It combines add, synchronous and asynchronous
 * reads, read-all, try-read, updates through ReportUpdater, and removal, and also exposes the keys
 * of added and removed reports.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.Reports
{
    public interface IReportRepository :
        IAddingRepository<string, Report>,
        IReadingRepositoryAsync<string, Report>,
        IReadingRepository<string, Report>,
        IReadingAllRepository<string, Report>,
        ITryReadingRepository<string, Report>,
        IUpdatingRepository<string, Report, ReportUpdater>,
        IRemovingRepository<string>
    {
        IEnumerable<string> AddedReports { get; }
        IEnumerable<string> RemovedReports { get; }
    }
}
