/*
 * Maps a rule's operator name and role name, both parsed case-insensitively into their enums, to a
 * condition on a user's helpdesk role.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using System;
    using Core.Domain.Model.Users.Helpdesk;
    using DomainModel.Automations;
    using DomainModel.Automations.Tickets.Conditions;
    using DomainModel.Automations.Tickets.Conditions.Operators;
    using Operator = DomainModel.Automations.Tickets.Conditions.Operators.OperatorIs;

    /// <summary>
    /// Role conditions exist only for update rules; every other trigger throws
    /// NotSupportedException.
    /// </summary>
    public class UserRoleConditionFactory : ISingleConditionFactory<string>
    {
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.AfterUpdate:
                    // The operator is parsed before the role, so a bad operator name is reported
                    // first; a null or unknown role name makes Enum.Parse throw, so unlike status
                    // conditions an update rule here must always name a role.
                    return new UserRoleOnUpdateCondition(
                        (Operator)Enum.Parse(typeof(Operator), @operator, true),
                        (UserRoleHd)Enum.Parse(typeof(UserRoleHd), argument, true));
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
