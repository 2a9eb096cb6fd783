using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.TicketSource
{
    internal class FromTicketSourceChangedConditionFilterBuilder : AFilterBuilder<TicketSourceChangedCondition>
    {
        /// <summary>
        /// A ticket keeps its source, so on an update the condition tests the source of the event's
        /// ticket (or of a ticket), as the ticket source condition does for a new ticket.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(TicketSourceChangedCondition condition)
        {
            switch (condition.Operator)
            {
                case TicketFromMailSourceOperator.Is:
                    return t => (t is Ticket && (t as Ticket).Source == DomainModel.Tickets.TicketSource.Mail)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Source == DomainModel.Tickets.TicketSource.Mail);
                case TicketFromMailSourceOperator.IsNot:
                    return t => (t is Ticket && (t as Ticket).Source == DomainModel.Tickets.TicketSource.Web)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.Source == DomainModel.Tickets.TicketSource.Web);
                case TicketFromMailSourceOperator.IsToAddress:
                    // A null or empty address list matches no ticket; addresses match in any case.
                    var emails = condition.GetArgumentAsArray()?.Select(email => email.ToLower()).ToArray();
                    if (emails == null || emails.Length == 0)
                        return t => false;

                    return t => (t is Ticket && (t as Ticket).MailReceivingAddresses.Any(x => emails.Contains(x.Email.ToLower())))
                                || (t is TicketEvent && (t as TicketEvent).Ticket.MailReceivingAddresses.Any(x => emails.Contains(x.Email.ToLower())));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
