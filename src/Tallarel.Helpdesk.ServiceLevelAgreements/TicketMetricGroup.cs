using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// The metrics of one ticket that share a status, in the order they are shown.
    /// </summary>
    public class TicketMetricGroup
    {
        public TicketMetricStatus Key { get; set; }

        public IEnumerable<TicketMetric> Group { get; set; }
    }
}
