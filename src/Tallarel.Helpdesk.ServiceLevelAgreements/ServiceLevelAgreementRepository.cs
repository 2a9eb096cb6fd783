/*
 * Stores and loads service level agreements through the SLA context and applies partial edits to
 * them. Adding an SLA also raises an event for its initial metric, and a lookup by an unknown key
 * throws instead of returning null. Queries come back as IQueryable, so callers can compose
 * further filters before execution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.ServiceLevelAgreements.DomainEvents;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    public class ServiceLevelAgreementRepository : IServiceLevelAgreementRepository
    {
        private readonly IServiceLevelAgreementContext _context;
        private readonly IEventBus _eventBus;

        public ServiceLevelAgreementRepository(IServiceLevelAgreementContext context, IEventBus eventBus)
        {
            _context = context;
            _eventBus = eventBus;
        }

        public void Add(ServiceLevelAgreement newServiceLevelAgreement)
        {
            _context.ServiceLevelAgreements.Add(newServiceLevelAgreement);
            // Single throws unless the new SLA holds exactly one metric, so an SLA must be created
            // with its first metric attached. By the time Single throws, the SLA has already been
            // added to the context.
            _eventBus.Trigger(new MetricAdded(newServiceLevelAgreement.Metrics.Single().Id));
        }

        public ServiceLevelAgreement Get(Guid pkey)
        {
            ServiceLevelAgreement sla = _context.ServiceLevelAgreements.Find(pkey);
            if (sla == null)
            {
                throw new NotFoundException<ServiceLevelAgreement>();
            }

            return sla;
        }

        public IQueryable<ServiceLevelAgreement> Get(
            IEnumerable<System.Linq.Expressions.Expression<Func<ServiceLevelAgreement, bool>>> filters)
        {
            // Each filter is chained as another Where, so every filter must hold. An empty filter
            // list returns every SLA.
            return filters.Aggregate(_context.ServiceLevelAgreements.AsQueryable(),
                (current, filter) => current.Where(filter));
        }

        public IQueryable<ServiceLevelAgreement> GetAll()
        {
            return _context.ServiceLevelAgreements;
        }
        /// <summary>
        /// Only fields flagged NeedsUpdate are copied, so an updater with neither flag leaves the
        /// SLA unchanged. An unknown Id throws NotFoundException from Get.
        /// </summary>
        public void Update(ServiceLevelAgreementUpdater updater)
        {
            ServiceLevelAgreement serviceLevelAgreement = this.Get(updater.Id);

            if (updater.Name.NeedsUpdate)
            {
                serviceLevelAgreement.Name = updater.Name.NewValue;
            }

            if (updater.Description.NeedsUpdate)
            {
                serviceLevelAgreement.Description = updater.Description.NewValue;
            }
        }
    }
}
