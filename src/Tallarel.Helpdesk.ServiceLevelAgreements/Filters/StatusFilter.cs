/*
 * Expression filter that selects service level agreements by the archive state of their metrics,
 * based on the Status given at construction.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Filters
{
    public class StatusFilter : IFilter<ServiceLevelAgreement>
    {
        private readonly Status _status;

        public StatusFilter(Status status)
        {
            _status = status;
        }

        public Expression<Func<ServiceLevelAgreement, bool>> Filter
        {
            get
            {
                // Operational keeps agreements with at least one metric that has no ArchiveDate.
                // Archived keeps those where every metric has one, which includes an agreement
                // with no metrics; that agreement never passes Operational. Any other value throws
                // ArgumentOutOfRangeException when Filter is read.
                switch (_status)
                {
                    case Status.Operational:
                        return sla => sla.Metrics.Any(m => m.ArchiveDate == null);
                    case Status.Archived:
                        return sla => sla.Metrics.All(m => m.ArchiveDate != null);
                    case Status.All:
                        return sla => true;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
