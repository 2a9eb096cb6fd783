/*
 * Builds a description text condition for creation or schedule triggers only. The argument is
 * passed through as raw text, with no lookup.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    public class DescriptionConditionFactory : ISingleConditionFactory<string>
    {
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    // The operator is parsed without regard to case.
                    return new DescriptionCondition((ContainsOperator)Enum.Parse(typeof(ContainsOperator), @operator, true),
                        argument);
                // AfterUpdate is grouped with default, so update triggers throw
                // NotSupportedException.
                case AutomationTrigger.AfterUpdate:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
