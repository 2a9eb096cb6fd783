/*
 * Builds an assignee-group automation condition from an operator name and an optional group id.
 * The group is resolved through the local user group repository first, and only then does the
 * trigger choose the condition class. Because the lookup comes first, a non-numeric id throws
 * FormatException from int.Parse whatever the trigger is, including one that would be rejected
 * later.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users.Groups;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    /// <summary>
    /// The argument is an optional local group id. An empty or null argument leaves the group null.
    /// </summary>
    public class AssigneeGroupConditionFactory : ISingleConditionFactory<string>
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public AssigneeGroupConditionFactory(ILocalUserGroupRepository localUserGroupRepository)
        {
            _localUserGroupRepository = localUserGroupRepository;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // This lookup runs for every trigger, including those that end in
            // NotSupportedException. A whitespace-only argument is not treated as empty, so it
            // reaches int.Parse and throws.
            UserGroup startGroup =
                !string.IsNullOrEmpty(argument)
                ? _localUserGroupRepository.Get(int.Parse(argument))
                : null;

            // All triggers accept the same OperatorIsInGroup names. Only Update produces the
            // "changed" variant.
            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    // The true flag makes the operator name match case-insensitively. A name not
                    // in OperatorIsInGroup throws ArgumentException.
                    return new AssigneeGroupCondition((OperatorIsInGroup)Enum.Parse(typeof(OperatorIsInGroup), @operator, true), startGroup);
                case AutomationTrigger.AfterUpdate:
                    return new AssigneeGroupChangedCondition((OperatorIsInGroup)Enum.Parse(typeof(OperatorIsInGroup), @operator, true),
                        startGroup);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
