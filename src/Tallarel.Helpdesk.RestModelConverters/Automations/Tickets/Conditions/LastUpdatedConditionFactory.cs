/*
 * Builds a last-updated condition for scheduled automations by pairing a ScheduleTimeOperator with
 * an integer value. Creation and Update throw NotSupportedException.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    /// <summary>
    /// Valid only for Schedule. The argument must be an integer; null or non-numeric text makes
    /// int.Parse throw.
    /// </summary>
    public class LastUpdatedConditionFactory : ISingleConditionFactory<string>
    {
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.OnSchedule:
                    // Constructor arguments are evaluated left to right, so the operator is parsed
                    // first. An unknown operator name therefore throws ArgumentException even when
                    // the number is valid. A value outside the int range throws OverflowException.
                    return new LastUpdatedCondition((ScheduleTimeOperator)Enum.Parse(typeof(ScheduleTimeOperator), @operator, true),
                        int.Parse(argument));
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.AfterUpdate:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
