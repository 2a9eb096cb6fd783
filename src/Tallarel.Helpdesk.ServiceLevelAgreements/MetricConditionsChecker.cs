/*
 * Evaluates every condition attached to an SLA metric against a ticket and reports whether all of
 * them hold. Each condition's ConditionType selects one of seven injected type-specific checkers,
 * and the condition is cast to the matching subclass before being handed over. Conditions are
 * checked in the order the metric lists them.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.ServiceLevelAgreements
{
    internal class MetricConditionsChecker : IMetricConditionsChecker
    {
        readonly IConditionChecker<AssigneeMetricCondition> _assigneeChecker;
        readonly IConditionChecker<AssigneeGroupMetricCondition> _assigneeGroupChecker;
        readonly IConditionChecker<CategoryMetricCondition> _categoryChecker;
        readonly IConditionChecker<PriorityMetricCondition> _priorityChecker;
        readonly IConditionChecker<RequestorMetricCondition> _requesterChecker;
        readonly IConditionChecker<RequestorGroupMetricCondition> _requesterGroupChecker;
        readonly IConditionChecker<SourceMetricCondition> _sourceChecker;

        /// <summary>
        /// The parameters arrive in a different order from the field declarations, but each checker
        /// is stored in the field of its own condition type.
        /// </summary>
        public MetricConditionsChecker(IConditionChecker<PriorityMetricCondition> priorityChecker,
            IConditionChecker<CategoryMetricCondition> categoryChecker,
            IConditionChecker<RequestorMetricCondition> requesterChecker,
            IConditionChecker<AssigneeMetricCondition> assigneeChecker,
            IConditionChecker<SourceMetricCondition> sourceChecker,
            IConditionChecker<RequestorGroupMetricCondition> requesterGroupChecker,
            IConditionChecker<AssigneeGroupMetricCondition> assigneeGroupChecker)
        {
            _priorityChecker = priorityChecker;
            _categoryChecker = categoryChecker;
            _requesterChecker = requesterChecker;
            _assigneeChecker = assigneeChecker;
            _sourceChecker = sourceChecker;
            _requesterGroupChecker = requesterGroupChecker;
            _assigneeGroupChecker = assigneeGroupChecker;
        }

        #region Public

        /// <summary>
        /// The conditions are copied into a list and then checked with All, which stops at the
        /// first failing condition. A metric with no conditions therefore applies to every ticket.
        /// For example, if a metric has a priority condition and then a source condition and the
        /// priority one fails, the result is false and the source checker is never called.
        /// </summary>
        public bool AreAllConditionFulfilled(Metric metric, Ticket ticket)
        {
            var conditions = metric.Conditions.ToList();
            return conditions.All(condition => CheckCondition(condition, ticket));
        }

        #endregion

        #region Private

        /// <summary>
        /// The cast relies on ConditionType matching the runtime class of the condition; a mismatch
        /// throws InvalidCastException. An unknown type throws ArgumentOutOfRangeException, so a
        /// new condition type needs a case, a field and a constructor parameter.
        /// </summary>
        private bool CheckCondition(MetricCondition condition, Ticket ticket)
        {
            switch (condition.ConditionType)
            {
                case MetricConditionType.TicketPriority:
                    return _priorityChecker.IsConditionFullFiled((PriorityMetricCondition) condition, ticket);
                case MetricConditionType.TicketCategory:
                    return _categoryChecker.IsConditionFullFiled((CategoryMetricCondition) condition, ticket);
                case MetricConditionType.TicketRequester:
                    return _requesterChecker.IsConditionFullFiled((RequestorMetricCondition) condition, ticket);
                case MetricConditionType.TicketAssignee:
                    return _assigneeChecker.IsConditionFullFiled((AssigneeMetricCondition) condition, ticket);
                case MetricConditionType.TicketSource:
                    return _sourceChecker.IsConditionFullFiled((SourceMetricCondition) condition, ticket);
                case MetricConditionType.TicketRequesterGroup:
                    return _requesterGroupChecker.IsConditionFullFiled((RequestorGroupMetricCondition) condition,
                        ticket);
                case MetricConditionType.TicketAssigneeGroup:
                    return _assigneeGroupChecker.IsConditionFullFiled((AssigneeGroupMetricCondition) condition, ticket);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion
    }
}
