/*
 * Builds a requester-group condition by loading a local user group from an optional integer id.
 * The same group-membership operator enum is used for every trigger. Only the update trigger
 * returns a "changed" condition type instead of a plain one.
 */
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Users.Groups;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    public class RequesterGroupConditionFactory : ISingleConditionFactory<string>
    {
        private readonly ILocalUserGroupRepository _localUserGroupRepository;

        public RequesterGroupConditionFactory(ILocalUserGroupRepository localUserGroupRepository)
        {
            _localUserGroupRepository = localUserGroupRepository;
        }

        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // Groups are keyed by int, unlike the Guid-keyed categories and priorities. int.Parse
            // throws FormatException on non-numeric text, and an empty or null argument gives a
            // null group.
            UserGroup requesterGroup =
                !string.IsNullOrEmpty(argument)
                ? _localUserGroupRepository.Get(int.Parse(argument))
                : null;

            switch (trigger)
            {
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                    // The operator name is parsed ignoring case, and the same names are valid for
                    // creation, schedule and update.
                    return new RequesterGroupCondition((OperatorIsInGroup)Enum.Parse(typeof(OperatorIsInGroup), @operator, true), requesterGroup);
                case AutomationTrigger.AfterUpdate:
                    // Only the condition class changes for update triggers; the operator enum
                    // stays the same.
                    return new RequesterGroupChangedCondition((OperatorIsInGroup)Enum.Parse(typeof(OperatorIsInGroup), @operator, true),
                        requesterGroup);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
