/*
 * Passes a repository's pending report changes to the shared generation host: each added report
 * checksum is queued for generation and each removed one is cancelled.
 */
using System.Threading.Tasks;
using Tallarel.Helpdesk.Reports;

namespace Tallarel.Helpdesk.ReportsGeneratorHost
{
    public interface IReportsGenerator
    {
        Task SaveChangesAsync();
    }

    public class ReportsGenerator : IReportsGenerator
    {
        private readonly IReportRepository _reportRepository;
        private readonly IReportsGeneratorHost _reportsGeneratorHost;
        public ReportsGenerator(IReportsGeneratorHost reportsGeneratorHost, IReportRepository reportRepository)
        {
            _reportsGeneratorHost = reportsGeneratorHost;
            _reportRepository = reportRepository;
        }

        /// <summary>
        /// Additions are sent before removals and each call is awaited in turn, so a checksum both
        /// added and removed in the same scope is enqueued and then taken out again.
        /// </summary>
        public async Task SaveChangesAsync()
        {
            foreach (var addedReport in _reportRepository.AddedReports)
            {
                await _reportsGeneratorHost.EnqueueReport(addedReport);
            }

            foreach (var removedReport in _reportRepository.RemovedReports)
            {
                await _reportsGeneratorHost.CancelReport(removedReport);
            }
        }
    }
}
