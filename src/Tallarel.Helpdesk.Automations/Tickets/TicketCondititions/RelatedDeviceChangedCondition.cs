/*
 * Builds predicates for automation rules about a ticket's related device. The caller sets Operator
 * and Argument, then calls Filter to get a delegate that can be applied to many targets. Operator
 * is read when Filter runs, but Argument is read each time the delegate runs, so later changes to
 * Argument are seen. The change operators test only TicketRelatedDeviceChangedEvent targets, while
 * the Is family reads the current RelatedDeviceId of any TicketEvent's ticket.
 */
using System;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.PropertyUpdater.Helpers;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class RelatedDeviceChangedCondition : Condition, ITicketConditionType
    {
        public TicketConditionType Type
        {
            get { return TicketConditionType.TicketRelatedDevice; }
        }

        [Required]
        public FullChangedWithSetOperator Operator { get; set; }

        /// <summary>
        /// Holds a device id compared with == and !=, which for strings are ordinal and
        /// case-sensitive; a null Argument equals only a null id.
        /// </summary>
        [Required]
        public string Argument { get; set; }

        public RelatedDeviceChangedCondition(FullChangedWithSetOperator @operator, string subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        protected RelatedDeviceChangedCondition()
        {
            
        }

        public override Func<TTarget, bool> Filter<TTarget>()
        {
            switch (Operator)
            {
                case FullChangedWithSetOperator.Changed:
                    return (t) => t is TicketRelatedDeviceChangedEvent;
                case FullChangedWithSetOperator.NotChanged:
                    // Matches any target that is not a device-change event, including targets that
                    // are not ticket events at all.
                    return (t) => !(t is TicketRelatedDeviceChangedEvent);
                case FullChangedWithSetOperator.ChangedTo:
                    return (t) => t is TicketRelatedDeviceChangedEvent && (t as TicketRelatedDeviceChangedEvent).NewRelatedDeviceId == Argument;
                case FullChangedWithSetOperator.ChangedToOtherThan:
                    return (t) => t is TicketRelatedDeviceChangedEvent && (t as TicketRelatedDeviceChangedEvent).NewRelatedDeviceId != Argument;
                case FullChangedWithSetOperator.ChangedFrom:
                    return (t) => t is TicketRelatedDeviceChangedEvent && (t as TicketRelatedDeviceChangedEvent).OldRelatedDeviceId == Argument;
                case FullChangedWithSetOperator.ChangedFromOtherThan:
                    return (t) => t is TicketRelatedDeviceChangedEvent && (t as TicketRelatedDeviceChangedEvent).OldRelatedDeviceId != Argument;
                // Set means non-empty on either side: old null or "" and new "D7" passes, but old
                // "D3" and new "D7" fails because a device was already set.
                case FullChangedWithSetOperator.ChangedToSet:
                    return (t) => t is TicketRelatedDeviceChangedEvent && String.IsNullOrEmpty((t as TicketRelatedDeviceChangedEvent).OldRelatedDeviceId) && !String.IsNullOrEmpty((t as TicketRelatedDeviceChangedEvent).NewRelatedDeviceId);
                case FullChangedWithSetOperator.ChangedToNotSet:
                    return (t) => t is TicketRelatedDeviceChangedEvent && !String.IsNullOrEmpty((t as TicketRelatedDeviceChangedEvent).OldRelatedDeviceId) && String.IsNullOrEmpty((t as TicketRelatedDeviceChangedEvent).NewRelatedDeviceId);
                // Tests the ticket's current device on every ticket event, whether or not this
                // event changed the device.
                case FullChangedWithSetOperator.Is:
                    return (t) => t is TicketEvent && (t as TicketEvent).Ticket.RelatedDeviceId == Argument;
                case FullChangedWithSetOperator.IsNot:
                    return (t) => t is TicketEvent && (t as TicketEvent).Ticket.RelatedDeviceId != Argument;
                case FullChangedWithSetOperator.IsSet:
                    return (t) => t is TicketEvent && !String.IsNullOrEmpty((t as TicketEvent).Ticket.RelatedDeviceId);
                case FullChangedWithSetOperator.IsNotSet:
                    return (t) => t is TicketEvent && String.IsNullOrEmpty((t as TicketEvent).Ticket.RelatedDeviceId);
            }
            // Reached for any Operator value that has no case above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
