/*
 * Base of the handler chain: each handler carries a timestamp and an origin, and SetSuccessor
 * links it to the next handler, which subclasses call from Handle to pass the metric state on.
 */
using System;

using Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Calculator.Handlers
{
    internal abstract class ChainHandler
    {
        protected ChainHandler successor;

        protected ChainHandler(DateTime creationDate)
        {
            CreationDate = creationDate;
        }

        public DateTime CreationDate { get; protected set; }
        protected TicketMetricEventOrigin TicketMetricEventOrigin { get; set; }

        public abstract void Handle(MetricMetadata metric);

        public void SetSuccessor(ChainHandler successor)
        {
            this.successor = successor;
        }
    }
}
