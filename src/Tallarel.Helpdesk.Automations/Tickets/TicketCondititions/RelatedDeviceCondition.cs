/*
 * Builds and evaluates an automation condition on a ticket's related device id. For the
 * OnTicketCreated trigger the factory parses the operator into FullOperatorIs and returns a
 * RelatedDeviceCondition. For OnTicketUpdated it returns a RelatedDeviceChangedCondition built
 * from a FullChangedWithSetOperator value. Filter picks a predicate that is false for any target
 * that is not a Ticket, and compares the device id as a plain string.
 */
using System;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Tickets;
using Condition = Tallarel.Helpdesk.DomainModel.Automations.Condition;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class RelatedDeviceConditionFactory : ISingleConditionFactory<string>
    {
        public Condition Create(AutomationTrigger trigger, string @operator, string argument)
        {
            // Enum.Parse ignores case and throws if the operator text names no member; any trigger
            // other than these two throws NotSupportedException.
            switch (trigger)
            {
                case AutomationTrigger.OnTicketCreated:
                    return new RelatedDeviceCondition((FullOperatorIs)Enum.Parse(typeof(FullOperatorIs), @operator, true), argument);
                case AutomationTrigger.OnTicketUpdated:
                    return new RelatedDeviceChangedCondition((FullChangedWithSetOperator)Enum.Parse(typeof(FullChangedWithSetOperator), @operator, true), argument);
                default:
                    throw new NotSupportedException();
            }
        }
    }

    public class RelatedDeviceCondition : Condition, IEntity<Guid>, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get
            {
                return TicketConditionType.TicketRelatedDevice;
            }
        }

        public FullOperatorIs Operator { get; set; }

        public string Argument { get; set; }

        public RelatedDeviceCondition(FullOperatorIs @operator, string subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        /// <summary>
        /// Leaves Operator at its default enum value and Argument null.
        /// </summary>
        protected RelatedDeviceCondition()
        {
        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case FullOperatorIs.Is:
                    // String equality is ordinal and case-sensitive, and null differs from empty:
                    // a device id of "" with a null Argument fails Is, yet matches IsNotSet.
                    return t => t is Ticket && (t as Ticket).RelatedDeviceId == Argument;
                case FullOperatorIs.IsNot:
                    return t => t is Ticket && (t as Ticket).RelatedDeviceId != Argument;
                case FullOperatorIs.IsSet:
                    // IsSet and IsNotSet treat null and empty the same, so for every Ticket
                    // exactly one of them matches.
                    return t => t is Ticket && !string.IsNullOrEmpty((t as Ticket).RelatedDeviceId);
                case FullOperatorIs.IsNotSet:
                    return t => t is Ticket && string.IsNullOrEmpty((t as Ticket).RelatedDeviceId);
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Exposes the Id inherited from Condition as the entity key.
        /// </summary>
        Guid IEntity<Guid>.Id => base.Id;
    }
}
