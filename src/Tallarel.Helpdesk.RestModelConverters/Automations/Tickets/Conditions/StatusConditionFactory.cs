/*
 * Builds a ticket-status condition for an automation. Updates get a status-changed condition whose
 * status may be absent, creation gets a plain status comparison, and scheduled runs are not
 * supported.
 */
namespace Tallarel.Helpdesk.RestModelConverters.Automations.Tickets.Conditions
{
    using System;
    using DomainModel.Automations;
    using DomainModel.Automations.Tickets.Conditions;
    using DomainModel.Automations.Tickets.Conditions.Operators;
    using DomainModel.Tickets;
    using Operator = DomainModel.Automations.Tickets.Conditions.Operators.OperatorIs;

    public class StatusConditionFactory : ISingleConditionFactory<string>
    {
        /// <param name="argument">Can be null if trigger is AutomationTrigger.AfterUpdate</param>
        public AutomationCondition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.AfterUpdate:
                    var updateOperator = (FullChangedWithIsOperator)Enum.Parse(typeof(FullChangedWithIsOperator), @operator, true);
                    // Only null means no status here; an empty string still goes to Enum.Parse,
                    // which throws on it.
                    var ticketStatus = argument != null ? (TicketStatus?)Enum.Parse(typeof(TicketStatus), argument, true) : (TicketStatus?)null;
                    return new StatusChangedCondition(updateOperator, ticketStatus);

                case AutomationTrigger.AfterCreation:
                    // On creation the argument is required: a null or unknown status name makes
                    // Enum.Parse throw, while letter case is ignored.
                    return new StatusCondition(
                        (Operator)Enum.Parse(typeof(Operator), @operator, true),
                        (TicketStatus)Enum.Parse(typeof(TicketStatus), argument, true));

                // Scheduled triggers fall through to the default branch and are refused with
                // NotSupportedException, unlike the assignee, subject and source factories.
                case AutomationTrigger.OnSchedule:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
