/*
 * Builds a user role condition from text input, but only for the Updater trigger; any other
 * trigger throws NotSupportedException.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class UserRoleConditionFactory : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.Updater:
                    {
                        // Both values are parsed by member name, ignoring case, so "isnot" gives
                        // OperatorIs.IsNot; an unknown name throws ArgumentException.
                        return new UserRoleOnUpdateCondition((OperatorIs)Enum.Parse(typeof(OperatorIs), @operator, true),
                            (UserRole)Enum.Parse(typeof(UserRole), argument, true));
                    }
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
