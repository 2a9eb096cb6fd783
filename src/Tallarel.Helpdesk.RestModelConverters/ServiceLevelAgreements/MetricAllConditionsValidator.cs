/*
 * Decides whether a set of service level agreement metric conditions is consistent. It first
 * groups the conditions by condition type and then checks each group separately. A group is
 * rejected if any operator appears in more than one of its conditions. Most condition types are
 * also rejected if the positive condition (IsEqual or IsInGroup) shares a value with its negated
 * counterpart. Any condition type the switch does not handle throws an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.ServiceLevelAgreements.Condition;

namespace Tallarel.Helpdesk.RestModelConverters.ServiceLevelAgreements
{
	internal class MetricAllConditionsValidator : IMetricAllConditionValidator
	{
		public bool AreConditionsValid(IEnumerable<MetricCondition> metricConditions)
		{
			// GroupBy only produces non-empty groups, so IsConditionGroupValid can call First() on
			// each group. An empty input gives no groups, and All then returns true.
			return metricConditions.GroupBy(c => c.ConditionType)
				.All(group => IsConditionGroupValid(group.ToList()));
		}

		/// <summary>
		/// Returns true when the IsEqual and IsNotEqual conditions share a value. For example,
		/// IsEqual {1, 2} with IsNotEqual {2} gives true, because 2 is in both. If either operator
		/// is missing, the result is false. Only the first condition of each operator is compared.
		/// </summary>
		private bool AreConditionsExcludingItSelf<TArgument>(IEnumerable<IMetricMultipleCondition<TArgument, EqualConditionOperator>> conditions)
		{
			var withShowEqualsOperator = conditions.FirstOrDefault(c => c.Operator == EqualConditionOperator.IsEqual);
			var withNotEqualOperator = conditions.FirstOrDefault(c => c.Operator == EqualConditionOperator.IsNotEqual);

			if (withNotEqualOperator == null || withShowEqualsOperator == null)
			{
				return false;
			}

			return withShowEqualsOperator.Values.Any(id => withNotEqualOperator.Values.Contains(id));
		}

		/// <summary>
		/// Works like the IsEqual/IsNotEqual overload, but pairs IsInGroup with IsNotInGroup. The
		/// overload used is the one that matches the condition's operator type.
		/// </summary>
		private bool AreConditionsExcludingItSelf<TArgument>(IEnumerable<IMetricMultipleCondition<TArgument, GroupConditionOperator>> conditions)
		{
			var withShowEqualsOperator = conditions.FirstOrDefault(c => c.Operator == GroupConditionOperator.IsInGroup);
			var isNotInGroup = conditions.FirstOrDefault(c => c.Operator == GroupConditionOperator.IsNotInGroup);
			
			if (isNotInGroup == null || withShowEqualsOperator == null)
			{
				return false;
			}

			return withShowEqualsOperator.Values.Any(id => isNotInGroup.Values.Contains(id));
		}

		private bool AreMultipleSameOperatorConditions<TArgument, TOperator>(IEnumerable<IMetricMultipleCondition<TArgument, TOperator>> conditions)
		{
			// Returns true when any operator occurs more than once. For example, Equals,
			// Equals, NotEquals gives true, because Equals occurs twice. An empty sequence
			// gives false.
			return conditions.GroupBy(c => c.Operator).Any(gr => gr.Count() > 1);
		}

		private bool IsConditionGroupValid(IList<MetricCondition> conditionGroup)
		{
			switch (conditionGroup.First().ConditionType)
			{
				case MetricConditionType.TicketPriority:
					var priorityCondition = conditionGroup.Cast<PriorityMetricCondition>();
					// Because && short-circuits, the overlap check only runs once no operator has
					// been found more than once.
					return !AreMultipleSameOperatorConditions(priorityCondition) 
						&& !AreConditionsExcludingItSelf(priorityCondition);

				case MetricConditionType.TicketCategory:
					var categoryCondition = conditionGroup.Cast<CategoryMetricCondition>();
					return !AreMultipleSameOperatorConditions(categoryCondition) 
						&& !AreConditionsExcludingItSelf(categoryCondition);

				case MetricConditionType.TicketRequester:
					var requestorCondition = conditionGroup.Cast<RequestorMetricCondition>();
					return !AreMultipleSameOperatorConditions(requestorCondition) 
						&& !AreConditionsExcludingItSelf(requestorCondition);

				case MetricConditionType.TicketAssignee:
					var assigneeCondition = conditionGroup.Cast<AssigneeMetricCondition>();
					return !AreMultipleSameOperatorConditions(assigneeCondition) 
						&& !AreConditionsExcludingItSelf(assigneeCondition);

				case MetricConditionType.TicketSource:
					var sourceCondition = conditionGroup.Cast<SourceMetricCondition>();
					// Source conditions are checked only for a repeated operator; no overlap check
					// is done.
					return !sourceCondition.GroupBy(c => c.Operator).Any(gr => gr.Count() > 1);

				case MetricConditionType.TicketRequesterGroup:
					var requestorGroupCondition = conditionGroup.Cast<RequestorGroupMetricCondition>();
					return !AreMultipleSameOperatorConditions(requestorGroupCondition) 
						&& !AreConditionsExcludingItSelf(requestorGroupCondition);

				case MetricConditionType.TicketAssigneeGroup:
					var assigneeGroupCondition = conditionGroup.Cast<AssigneeGroupMetricCondition>();
					return !AreMultipleSameOperatorConditions(assigneeGroupCondition)
						&& !AreConditionsExcludingItSelf(assigneeGroupCondition);

				default:
					// This exception is not caught here, so it propagates out of
					// AreConditionsValid.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
