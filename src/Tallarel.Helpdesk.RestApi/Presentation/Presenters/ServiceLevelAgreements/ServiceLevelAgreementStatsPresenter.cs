/*
 * Counts SLAs as operational or archived in one grouped query over the given IQueryable.
 */
using System.Linq;
using Tallarel.Helpdesk.RestModels.Resources.ServiceLevelAgreements;
using Tallarel.nVision.Web.RestApi.Presentation.Presenters;

namespace Tallarel.Helpdesk.RestApi.Presentation.Presenters.ServiceLevelAgreements
{
    public class ServiceLevelAgreementStatsPresenter : IPresenter<IQueryable<DomainModel.ServiceLevelAgreements.ServiceLevelAgreement>, ServiceLevelAgreementStats>
    {
        public ServiceLevelAgreementStats Present(IQueryable<DomainModel.ServiceLevelAgreements.ServiceLevelAgreement> presentable)
        {
            // An SLA is operational when at least one metric has no ArchiveDate. An SLA whose
            // metrics are all archived, or that has no metrics, counts as archived. For example,
            // two SLAs with a live metric and one fully archived give {true: 2, false: 1}.
            var stats = presentable.GroupBy(sla => sla.Metrics.Any(m => m.ArchiveDate == null)).Select(grouping => new
            {
                grouping.Key,
                Count = grouping.Count()
            }).ToDictionary(a => a.Key, a => a.Count);

            // A group with no SLAs has no key, so its count is zero.
            int operational = stats.ContainsKey(true) ? stats[true] : 0;
            int archived = stats.ContainsKey(false) ? stats[false] : 0;
            int all = operational + archived;

            return new ServiceLevelAgreementStats()
            {
                All = all,
                Operational = operational,
                Archived = archived
            };
        }
    }
}
