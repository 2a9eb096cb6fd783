/*
 * Maps a subject rule to a condition by trigger. Ticket creation gets a SubjectCondition with a
 * ContainsOperator, ticket update gets a SubjectChangedCondition with a
 * SimpleChangedWithContainsOperator, and any other trigger throws NotSupportedException.
 */
using System;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.PropertyUpdater.Helpers;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class SubjectConditionFactory : ISingleConditionFactory<String>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.OnTicketCreated:
                    // Operator names are matched ignoring case, and the argument string is passed
                    // through unparsed.
                    return new SubjectCondition((ContainsOperator)Enum.Parse(typeof(ContainsOperator), @operator, true), argument);
                case AutomationTrigger.OnTicketUpdated:
                    return new SubjectChangedCondition((SimpleChangedWithContainsOperator)Enum.Parse(typeof(SimpleChangedWithContainsOperator), @operator, true), argument);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
