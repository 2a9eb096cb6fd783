/*
 * Turns requester rules from stored operator and argument strings into predicates. The factory
 * picks the class by trigger. On ticket creation, RequesterCondition checks the requester id of a
 * Ticket. On ticket update, RequesterChangedCondition checks requester change events or the
 * current requester of a ticket event. Both classes report TicketRequester as their Type, so that
 * value alone does not tell which class is in use.
 */
using System;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.PropertyUpdater.Helpers;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class RequesterConditionFactory : ISingleConditionFactory<String>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            switch (trigger)
            {
                case AutomationTrigger.OnTicketCreated:
                    // int.Parse needs a decimal integer string here, so a null or non-numeric
                    // argument throws; the update branch below maps null to a null Argument
                    // instead.
                    return new RequesterCondition((OperatorIs)Enum.Parse(typeof(OperatorIs), @operator, true), int.Parse(argument));
                case AutomationTrigger.OnTicketUpdated:
                    return new RequesterChangedCondition((FullChangedWithIsOperator)Enum.Parse(typeof(FullChangedWithIsOperator), @operator, true), argument == null ? (int?)null : int.Parse(argument));
                default:
                    throw new NotSupportedException();
            }
        }
    }

    public class RequesterCondition : Condition, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketRequester; }
        }

        [Required]
        public OperatorIs Operator { get; set; }

        [Required]
        public int Argument { get; set; }

        public RequesterCondition(OperatorIs @operator, int subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        /// <summary>
        /// Leaves Operator at its default enum value and Argument at 0 until the setters run.
        /// </summary>
        protected RequesterCondition()
        {
        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case OperatorIs.Is:
                    // Reads Requester.Id directly, so the ticket must carry a requester when the
                    // predicate runs.
                    return (t) => t is Ticket && (t as Ticket).Requester.Id == Argument;
                case OperatorIs.IsNot:
                    return (t) => t is Ticket && (t as Ticket).Requester.Id != Argument;
            }
            throw new ArgumentOutOfRangeException();
        }
    }

    public class RequesterChangedCondition : Condition, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketRequester; }
        }

        [Required]
        public FullChangedWithIsOperator Operator { get; set; }

        /// <summary>
        /// Nullable and not marked Required, so update rules such as Changed or NotChanged can be
        /// stored without a requester id.
        /// </summary>
        public int? Argument { get; set; }

        public RequesterChangedCondition(FullChangedWithIsOperator @operator, int? argument)
        {
            Operator = @operator;
            Argument = argument;
        }

        protected RequesterChangedCondition()
        {
        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case FullChangedWithIsOperator.Changed:
                    return (t) => t is TicketRequesterChangedEvent;
                case FullChangedWithIsOperator.NotChanged:
                    return (t) => !(t is TicketRequesterChangedEvent);
                case FullChangedWithIsOperator.ChangedTo:
                    // With a null Argument, == matches only when the compared id is also null, and
                    // != matches every other value.
                    return (t) => t is TicketRequesterChangedEvent && (t as TicketRequesterChangedEvent).NewRequesterId == Argument;
                case FullChangedWithIsOperator.ChangedToOtherThan:
                    return (t) => t is TicketRequesterChangedEvent && (t as TicketRequesterChangedEvent).NewRequesterId != Argument;
                case FullChangedWithIsOperator.ChangedFrom:
                    return (t) => t is TicketRequesterChangedEvent && (t as TicketRequesterChangedEvent).OldRequesterId == Argument;
                case FullChangedWithIsOperator.ChangedFromOtherThan:
                    return (t) => t is TicketRequesterChangedEvent && (t as TicketRequesterChangedEvent).OldRequesterId != Argument;
                // Is and IsNot apply to every ticket event and compare the ticket's current
                // requester, whether or not it changed.
                case FullChangedWithIsOperator.Is:
                    return (t) => t is TicketEvent && (t as TicketEvent).Ticket.Requester.Id == Argument;
                case FullChangedWithIsOperator.IsNot:
                    return (t) => t is TicketEvent && (t as TicketEvent).Ticket.Requester.Id != Argument;
            }
            // Reached only when Operator holds a value with no case above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
