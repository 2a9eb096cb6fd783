using System;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// Changes the metrics of a service level agreement, identified by its Id, and archives the
    /// agreement.
    /// </summary>
    public interface IMetricService
    {
        /// <summary>
        /// Adds metric to SLA.
        /// </summary>
        /// <param name="slaId">ServiceLevelAgreement Id</param>
        /// <param name="newMetric">Metric to add</param>
        void Add(Guid slaId, Metric newMetric);

        /// <summary>
        /// Archives SLA.
        /// </summary>
        /// <param name="slaId">ServiceLevelAgreement Id</param>
        void Archive(Guid slaId);
    }
}
