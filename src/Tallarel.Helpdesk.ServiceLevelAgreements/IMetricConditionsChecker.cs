using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// Combines all of a metric's conditions. It returns true only when every condition holds for
    /// the ticket.
    /// </summary>
    public interface IMetricConditionsChecker
    {
        /// <summary>
        /// Returns true if all meric conditions are fulfilled by ticket.
        /// </summary>
        /// <param name="metric">Metric</param>
        /// <param name="ticket">Ticket</param>
        /// <returns>True if metric condition is fulfilled by ticket, false otherwise.</returns>
        bool AreAllConditionFulfilled(Metric metric, Ticket ticket);
    }
}
