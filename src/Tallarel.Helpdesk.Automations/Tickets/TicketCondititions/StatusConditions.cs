/*
 * Builds status rules for ticket updates only. The factory parses the operator and an optional
 * TicketStatus name, and StatusChangedCondition turns them into a predicate. The change operators
 * inspect the old and new values of a TicketStatusChangedEvent, while Is and IsNot read the
 * current status of any ticket event's ticket.
 */
using System;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.PropertyUpdater.Helpers;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class StatusConditionFactory : ISingleConditionFactory<String>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.OnTicketUpdated:
                    // A null argument yields a null status; any other value must name a
                    // TicketStatus member, matched ignoring case, or Enum.Parse throws.
                    // OnTicketCreated is not handled here and throws NotSupportedException.
                    return new StatusChangedCondition((FullChangedWithIsOperator)Enum.Parse(typeof(FullChangedWithIsOperator), @operator, true), argument == null ? (TicketStatus?)null : (TicketStatus)Enum.Parse(typeof(TicketStatus), argument, true));
                default:
                    throw new NotSupportedException();
            }
        }
    }


    public class StatusChangedCondition : Condition, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketStatus; }
        }

        [Required]
        public FullChangedWithIsOperator Operator { get; set; }

        /// <summary>
        /// Null when the rule was stored without a status; comparisons against it use lifted
        /// operators, so == is false and != is true against any non-null status.
        /// </summary>
        public TicketStatus? Argument { get; set; }

        public StatusChangedCondition(FullChangedWithIsOperator @operator, TicketStatus? subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        protected StatusChangedCondition()
        {
        }

        public override Func<T, bool> Filter<T>()
        {
            switch (Operator)
            {
                case FullChangedWithIsOperator.Changed:
                    return (t) => t is TicketStatusChangedEvent;
                case FullChangedWithIsOperator.NotChanged:
                    // True for any target that is not a status-change event, including targets
                    // that are not events.
                    return (t) => !(t is TicketStatusChangedEvent);
                case FullChangedWithIsOperator.ChangedTo:
                    return (t) => t is TicketStatusChangedEvent && (t as TicketStatusChangedEvent).NewStatus == Argument;
                case FullChangedWithIsOperator.ChangedToOtherThan:
                    return (t) => t is TicketStatusChangedEvent && (t as TicketStatusChangedEvent).NewStatus != Argument;
                case FullChangedWithIsOperator.ChangedFrom:
                    return (t) => t is TicketStatusChangedEvent && (t as TicketStatusChangedEvent).OldStatus == Argument;
                case FullChangedWithIsOperator.ChangedFromOtherThan:
                    return (t) => t is TicketStatusChangedEvent && (t as TicketStatusChangedEvent).OldStatus != Argument;
                // For example, a ticket whose status already equals Argument matches Is on any
                // ticket event, not only on a status change.
                case FullChangedWithIsOperator.Is:
                    return (t) => t is TicketEvent && (t as TicketEvent).Ticket.Status == Argument;
                case FullChangedWithIsOperator.IsNot:
                    return (t) => t is TicketEvent && (t as TicketEvent).Ticket.Status != Argument;
            }
            // Reached for any Operator value that has no case above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
