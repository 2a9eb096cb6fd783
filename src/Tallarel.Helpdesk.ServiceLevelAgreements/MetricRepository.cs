/*
 * Reads SLA metrics from the service level agreement context, either a single metric by primary
 * key or all of them as a queryable set.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class MetricRepository : IMetricRepository
    {
        private readonly IServiceLevelAgreementContext _context;

        public MetricRepository(IServiceLevelAgreementContext context)
        {
            _context = context;
        }

        public Metric Get(Guid pkey)
        {
            Metric metric = _context.ServiceLevelAgreementMetrics.Find(pkey);
            // Find returns null for an unknown key. That null becomes a NotFoundException, so
            // callers never receive a null metric.
            if (metric == null)
            {
                throw new NotFoundException<Metric>();
            }

            return metric;
        }

        public IQueryable<Metric> GetAll()
        {
            return _context.ServiceLevelAgreementMetrics;
        }
    }
}
