/*
 * Builds a subject-text condition for an automation, using a contains operator for creation and
 * scheduled runs and a changed-with-contains operator for updates; the argument text is passed on
 * without any check.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using System;
    using DomainModel.Automations;
    using DomainModel.Automations.Tickets.Conditions;
    using DomainModel.Automations.Tickets.Conditions.Operators;

    internal class SubjectConditionFactory : ISingleConditionFactory<string>
    {
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    // The operator name is matched to the enum ignoring case; an unknown name
                    // throws from Enum.Parse.
                    return new SubjectCondition((ContainsOperator)Enum.Parse(typeof(ContainsOperator), @operator, true), argument);

                case AutomationTrigger.AfterUpdate:
                    return new SubjectChangedCondition((SimpleChangedWithContainsOperator)Enum.Parse(typeof(SimpleChangedWithContainsOperator), @operator, true), argument);

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
