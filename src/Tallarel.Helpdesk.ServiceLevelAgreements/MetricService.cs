/*
 * Manages the metric history of a service level agreement, in which the active metric is the one
 * with no ArchiveDate. Adding a metric first archives the active one at the new metric's creation
 * time and then attaches the new one. Each step raises its own event on the bus.
 */
using System;
using System.Linq;
using Tallarel.Core.Domain.Model.Utils.Time;
using Require = Tallarel.Core.Domain.Require;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public class MetricService : IMetricService
    {
        private readonly IEventBus _eventBus;
        private readonly IServiceLevelAgreementRepository _slaRepository;

        public MetricService(IServiceLevelAgreementRepository slaRepository, IEventBus eventBus)
        {
            _slaRepository = slaRepository;
            _eventBus = eventBus;
        }

        public void Add(Guid slaId, Metric newMetric)
        {
            var sla = _slaRepository.Get(slaId);
            // Archiving runs before the new metric joins the collection, so the active-metric
            // lookup cannot see two unarchived metrics. It also makes the old metric end exactly
            // when the new one starts.
            Archive(sla, newMetric.CreationDate);
            
            
            newMetric.ServiceLevelAgreement = sla;
            sla.Metrics.Add(newMetric);
            _eventBus.Trigger(new MetricAdded(newMetric.Id));
        }

        public void Archive(Guid slaId)
        {
            var sla = _slaRepository.Get(slaId);
            Archive(sla);
        }

        private void Archive(ServiceLevelAgreement sla, DateTime? archiveTime = null)
        {
            archiveTime = archiveTime ?? SystemTime.UtcNow;
            Require.IsTrue(archiveTime <= SystemTime.UtcNow,
                () => new ArgumentException<DateTime>("Archive time must be older or equal to UTC now"));
            
            // SingleOrDefault throws if more than one metric is unarchived. If none is unarchived,
            // nothing is archived and no event fires.
            var activeMetric = sla.Metrics.SingleOrDefault(m => m.ArchiveDate == null);
            if (activeMetric != null)
            {
                activeMetric.ArchiveDate = archiveTime;
                _eventBus.Trigger(new MetricArchived(activeMetric.Id));
            }
        }
    }
}
