/*
 * A service agreement metric condition that tests a ticket's source, using one operator and one
 * TicketSource value.
 */
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition
{
    public class SourceMetricCondition : MetricCondition, IMetricSingleCondition<TicketSource, SourceConditionOperator>
    {
        /// <summary>
        /// This constructor sets ConditionType to TicketSource, so the condition's kind matches its
        /// value type; the protected constructor leaves ConditionType unset.
        /// </summary>
        public SourceMetricCondition(SourceConditionOperator @operator, TicketSource value)
        {
            Operator = @operator;
            Value = value;
            ConditionType = MetricConditionType.TicketSource;
        }

        protected SourceMetricCondition()
        {
        }

        public SourceConditionOperator Operator { get; set; }

        public TicketSource Value { get; set; }
    }
}
