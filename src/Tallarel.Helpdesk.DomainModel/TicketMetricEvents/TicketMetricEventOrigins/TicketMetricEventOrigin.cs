/*
 * Base entity for metric event triggers. It sets neither field itself, so each subclass
 * constructor assigns Id and EventOriginType.
 */
using Tallarel.nVision.Web.DomainCore;
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public abstract class TicketMetricEventOrigin : IEntity<Guid>
    {
        protected TicketMetricEventOrigin()
        {
        }

        public TicketMetricEventOriginType EventOriginType { get; set; }

        public Guid Id { get; set; }
    }
}
