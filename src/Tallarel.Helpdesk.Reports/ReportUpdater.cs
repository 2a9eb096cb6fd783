/*
 * Carries a report key plus an optional new status and result JSON; ReportRepository.Update
 * applies only the properties marked NeedsUpdate.
 */
using Tallarel.Helpdesk.DomainModel.Reports;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Vision.Web.PropertyUpdater;

namespace Tallarel.Helpdesk.Reports
{
    public class ReportUpdater : IEntityUpdater<string, Report>
    {
        public string Id { get; set; }
        public PropertyUpdater<ReportStatus> ReportStatus { get; set; }
        public PropertyUpdater<string> ResultJson { get; set; }
    }
}
