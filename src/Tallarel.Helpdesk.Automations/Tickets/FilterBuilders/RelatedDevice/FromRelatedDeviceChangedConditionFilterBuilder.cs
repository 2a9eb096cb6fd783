/*
 * Builds an expression predicate over a generic target, a ticket or a ticket event, from a
 * related-device-changed condition. BuildFilter reads the device id from the condition once and
 * then picks one lambda by operator. Each lambda tests the target's runtime type before casting it
 * with as, so a cast only runs on a matching type. An operator that is not handled throws
 * ArgumentOutOfRangeException while the filter is being built, not while it is being applied.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.RelatedDevice
{
    internal class FromRelatedDeviceChangedConditionFilterBuilder : AFilterBuilder<RelatedDeviceChangedCondition>
    {
        /// <summary>
        /// The change operators match related-device-change events only, a change to or from no
        /// device counting as other than any device; the Is operators test the current device of
        /// a ticket, or of an event's ticket.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(RelatedDeviceChangedCondition condition)
        {
            // Argument?.Id yields null when the condition carries no device, and every Id
            // comparison below is then made against that null; the local is captured into
            // whichever expression is returned.
            var deviceId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullChangedWithSetOperator.Changed:
                    return t => t is TicketRelatedDeviceChangedEvent;
                // Matches every target that is not a related-device-change event, so tickets and
                // events of other kinds all pass.
                case FullChangedWithSetOperator.NotChanged:
                    return t => !(t is TicketRelatedDeviceChangedEvent);
                case FullChangedWithSetOperator.ChangedTo:
                    return t => t is TicketRelatedDeviceChangedEvent
                                && (t as TicketEvent).NewRelatedDevice != null && (t as TicketEvent).NewRelatedDevice.Id == deviceId;
                // The negation wraps the whole null-and-equal test, so an event that removed the
                // device also matches: with condition device D, a change to no device gives
                // !(false) and matches, while a change to D gives !(true) and does not.
                case FullChangedWithSetOperator.ChangedToOtherThan:
                    return t => t is TicketRelatedDeviceChangedEvent
                                && !((t as TicketEvent).NewRelatedDevice != null && (t as TicketEvent).NewRelatedDevice.Id == deviceId);
                case FullChangedWithSetOperator.ChangedFrom:
                    return t => t is TicketRelatedDeviceChangedEvent
                                && (t as TicketEvent).OldRelatedDevice != null && (t as TicketEvent).OldRelatedDevice.Id == deviceId;
                case FullChangedWithSetOperator.ChangedFromOtherThan:
                    return t => t is TicketRelatedDeviceChangedEvent
                                && !((t as TicketEvent).OldRelatedDevice != null && (t as TicketEvent).OldRelatedDevice.Id == deviceId);
                // Only a change from no device to some device matches; a change from device A to
                // device B matches neither this case nor ChangedToNotSet.
                case FullChangedWithSetOperator.ChangedToSet:
                    return t => t is TicketRelatedDeviceChangedEvent
                                && (t as TicketEvent).OldRelatedDevice == null && (t as TicketEvent).NewRelatedDevice != null;
                case FullChangedWithSetOperator.ChangedToNotSet:
                    return t => t is TicketRelatedDeviceChangedEvent
                                && (t as TicketEvent).OldRelatedDevice != null && (t as TicketEvent).NewRelatedDevice == null;
                case FullChangedWithSetOperator.Is:
                    return t => (t is Ticket && (t as Ticket).RelatedDevice != null && (t as Ticket).RelatedDevice.Id == deviceId)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.RelatedDevice != null && (t as TicketEvent).Ticket.RelatedDevice.Id == deviceId);
                // For a ticket, or an event's ticket, with no device, the inner test is false and
                // its negation true, so such a target matches.
                case FullChangedWithSetOperator.IsNot:
                    return t => (t is Ticket && !((t as Ticket).RelatedDevice != null && (t as Ticket).RelatedDevice.Id == deviceId))
                                || (t is TicketEvent && !((t as TicketEvent).Ticket.RelatedDevice != null && (t as TicketEvent).Ticket.RelatedDevice.Id == deviceId));
                case FullChangedWithSetOperator.IsSet:
                    return t => (t is Ticket && (t as Ticket).RelatedDevice != null)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.RelatedDevice != null);
                case FullChangedWithSetOperator.IsNotSet:
                    return t => (t is Ticket && (t as Ticket).RelatedDevice == null)
                                || (t is TicketEvent && (t as TicketEvent).Ticket.RelatedDevice == null);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
