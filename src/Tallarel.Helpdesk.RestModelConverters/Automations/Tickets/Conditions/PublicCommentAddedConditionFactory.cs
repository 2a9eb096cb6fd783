/*
 * Builds a public-comment-added condition for the Update trigger only, from an AddedOperator name
 * and an optional UserRoleHd name. Creation, Schedule and any other trigger throw
 * NotSupportedException.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using System;

namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    public class PublicCommentAddedConditionFactory : ISingleConditionFactory<string>
    {
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.AfterUpdate:
                    // A null argument gives no role filter. An empty or unknown role name makes
                    // Enum.Parse throw ArgumentException.
                    return new PublicCommentAddedCondition((AddedOperator)Enum.Parse(typeof(AddedOperator), @operator, true),
                        argument != null ? (UserRoleHd?)Enum.Parse(typeof(UserRoleHd), argument, true) : null);
                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
