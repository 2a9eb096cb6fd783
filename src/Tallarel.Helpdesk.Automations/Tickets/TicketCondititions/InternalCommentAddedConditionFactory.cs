/*
 * Creates an InternalCommentAddedCondition for the TicketUpdated trigger only; other triggers
 * throw NotSupportedException.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class InternalCommentAddedConditionFactory
        : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.TicketUpdated:
                    // Both enums are parsed ignoring case and throw ArgumentException on an
                    // unknown name; a null argument leaves the role unset rather than failing.
                    return new InternalCommentAddedCondition(
                        (AddedOperator) Enum.Parse(typeof(AddedOperator), @operator, true),
                        argument == null ? (UserRole?) null : (UserRole) Enum.Parse(typeof (UserRole), argument, true));
                case AutomationTrigger.TicketAdded:
                case AutomationTrigger.LastTicketUpdated:
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
