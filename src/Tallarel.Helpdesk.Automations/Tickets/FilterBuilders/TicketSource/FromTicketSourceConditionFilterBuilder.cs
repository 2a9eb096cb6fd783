/*
 * Turns a ticket-source automation condition into a LINQ expression predicate over a generic
 * target, so one filter can run against queryables whose elements may or may not be tickets. The
 * operator picks the predicate: a fixed source value for Is and IsNot, or a match on the ticket's
 * receiving mail addresses for IsToAddress. Targets that are not a Ticket never match.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.TicketSource
{
    class FromTicketSourceConditionFilterBuilder : AFilterBuilder<TicketSourceCondition>
    {
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(TicketSourceCondition condition)
        {
            switch (condition.Operator)
            {
                case TicketFromMailSourceOperator.Is:
                    // A source stored as any other number matches neither this branch nor IsNot.
                    return t => t is Ticket && (t as Ticket).Source == DomainModel.Tickets.TicketSource.Mail;
                case TicketFromMailSourceOperator.IsNot:
                    return t => t is Ticket && (t as Ticket).Source == DomainModel.Tickets.TicketSource.Web;
                case TicketFromMailSourceOperator.IsToAddress:
                    var arrayAsArgument = condition.GetArgumentAsArray();

                    // With no addresses the filter matches nothing rather than everything.
                    if (arrayAsArgument == null || arrayAsArgument.Length == 0)
                        return t => false;

                    if (arrayAsArgument.Length == 1)
                    {
                        // Both sides are lowercased, so matching ignores case; the argument is
                        // lowered once, outside the predicate.
                        var email = arrayAsArgument.First().ToLower();

                        return t => t is Ticket && (t as Ticket).MailReceivingAddresses.Any(x => x.Email.ToLower() == email); 
                    }

                    // Each address gets its own predicate, and the predicates are OR-ed together,
                    // so a ticket matches when any receiving address equals any argument.
                    return new OrExpressionsAggregator<TTarget>(arrayAsArgument
                        .Select(email =>
                        {
                            // Lowercasing before the lambda captures the address gives each
                            // closure its own prepared value.
                            email = email.ToLower();

                            return (Expression<Func<TTarget, bool>>)(t => t is Ticket && (t as Ticket).MailReceivingAddresses.Any(x => x.Email.ToLower() == email));
                        })
                        .ToList())
                        .Aggregate();
                default:
                    // Any operator value not handled above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
