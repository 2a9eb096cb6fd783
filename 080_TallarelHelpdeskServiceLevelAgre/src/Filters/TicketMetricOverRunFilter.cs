using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketMetricEvents;
using Tallarel.nVision.Web.DomainCore;
using Type = Tallarel.Helpdesk.DomainModel.TicketMetricEvents.Type;

namespace Tallarel.Helpdesk.ServiceLevelAgreements.Filters
{
    /// <summary>
    /// Keeps only overrun events.
    /// </summary>
    public class TicketMetricOverRunFilter : IFilter<TicketMetricEvent>
    {
        public Expression<Func<TicketMetricEvent, bool>> Filter => tme => tme.Type == Type.Overrun;
    }
}
