/*
 * Matches a ticket against a source condition, which holds one source value and no operator. The
 * condition holds only when the ticket's Source equals that value.
 */
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class SourceConditionChecker : IConditionChecker<SourceMetricCondition>
    {
        #region Implementation of IConditionChecker<in SourceMetricCondition>

        public bool IsConditionFullFiled(SourceMetricCondition condition, Ticket ticket)
        {
            return condition.Value == ticket.Source;
        }

        #endregion
    }
}
