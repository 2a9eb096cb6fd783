using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    /// <summary>
    /// Checks one kind of metric condition against a ticket. Because the type parameter is
    /// contravariant, a checker for a base condition type can stand in for a checker of a derived
    /// type.
    /// </summary>
    public interface IConditionChecker<in TCondition> where TCondition : MetricCondition
    {
        /// <summary>
        /// Returns true if metric condition is fulfilled by ticket.
        /// </summary>
        /// <param name="condition">MetricCondition to check</param>
        /// <param name="ticket">Ticket</param>
        /// <returns>True if metric condition is fulfilled by ticket, false otherwise.</returns>
        bool IsConditionFullFiled(TCondition condition, Ticket ticket);
    }
}
