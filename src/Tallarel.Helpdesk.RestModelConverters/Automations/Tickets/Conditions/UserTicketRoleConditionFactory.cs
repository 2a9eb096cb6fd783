/*
 * Turns an update rule's operator name and ticket-role name, both parsed case-insensitively, into
 * a condition on the role a user holds on the ticket.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using System;
    using DomainModel.Automations;
    using DomainModel.Automations.Tickets.Conditions;
    using DomainModel.Automations.Tickets.Conditions.Operators;

    /// <summary>
    /// Ticket-role conditions exist only for update rules. Other triggers throw
    /// ArgumentOutOfRangeException, not NotSupportedException as the sibling factories do.
    /// </summary>
    public class UserTicketRoleConditionFactory : ISingleConditionFactory<string>
    {
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.AfterUpdate:
                {
                    // Both parses run before the condition is built, so an unknown operator or
                    // role name, or a null role, throws from Enum.Parse and no condition is
                    // created.
                    var ticketRoleOperator = (OperatorIsTicketRole)Enum.Parse(typeof(OperatorIsTicketRole), @operator, true);
                    var ticketRole = (UserTicketRole)Enum.Parse(typeof(UserTicketRole), argument, true);
                    return new UserTicketRoleCondition(ticketRoleOperator, ticketRole);
                }

                case AutomationTrigger.AfterCreation:
                case AutomationTrigger.OnSchedule:
                default:
                    // The rejected trigger value is carried in the exception as its actual value,
                    // alongside the parameter name.
                    throw new ArgumentOutOfRangeException(nameof(trigger), trigger, null);
            }
        }
    }
}
