/*
 * Builds a priority condition by loading the priority named by an optional Guid argument. It
 * parses the operator into a comparison enum for creation and schedule triggers. For the update
 * trigger it uses a wider enum and returns a "changed" condition.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.Priorities;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    public class PriorityConditionFactory : ISingleConditionFactory<string>
    {
        private readonly IPriorityRepository _priorityRepository;

        public PriorityConditionFactory(IPriorityRepository priorityRepository)
        {
            _priorityRepository = priorityRepository;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // An empty or null argument gives a null priority. Otherwise new Guid throws
            // FormatException on malformed text, and the repository is read by that id.
            DomainModel.Priority priority =
                !string.IsNullOrEmpty(argument)
                    ? _priorityRepository.Get(new Guid(argument))
                    : null;

            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    // ComparisionOperator is parsed ignoring case, so names valid only in the
                    // update enum throw ArgumentException here.
                    return new PriorityCondition(
                        (ComparisionOperator) Enum.Parse(typeof(ComparisionOperator), @operator, true), priority);
                case AutomationTrigger.AfterUpdate:
                    return new PriorityChangedCondition((FullChangedWithDefaultAndComparisionOperator)Enum.Parse(typeof(FullChangedWithDefaultAndComparisionOperator), @operator, true),
                        priority);
                default:
                    // Triggers outside the three handled values throw
                    // System.NotSupportedException.
                    throw new NotSupportedException();
            }
        }
    }
}
