/*
 * Stands for a metric event with no specific trigger. It carries only a fresh Guid and the Null
 * origin type.
 */
using System;

namespace Tallarel.Helpdesk.DomainModel.TicketMetricEvents.TicketMetricEventOrigins
{
    public class NullEventOrigin : TicketMetricEventOrigin
    {
        public NullEventOrigin()
        {
            Id = Guid.NewGuid();
            EventOriginType = TicketMetricEventOriginType.Null;
        }
    }
}
