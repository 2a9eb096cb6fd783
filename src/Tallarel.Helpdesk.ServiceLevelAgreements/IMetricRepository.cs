using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// Reads the metrics of the service level agreements, one by key or all.
    /// </summary>
    public interface IMetricRepository : IReadingRepository<Guid, Metric>, IReadingAllRepository<Guid, Metric>
    {
    }
}
