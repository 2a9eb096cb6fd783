/*
 * Builds an expression predicate over a generic target from a related-device condition, choosing
 * one lambda per operator around the device id read once from the condition; any other operator
 * throws ArgumentOutOfRangeException at build time.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.RelatedDevice
{
    internal class FromRelatedDeviceConditionFilterBuilder : AFilterBuilder<RelatedDeviceCondition>
    {
        /// <summary>
        /// Compares a ticket's related device with the condition's; IsNot also matches a ticket
        /// with no device. Targets that are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(RelatedDeviceCondition condition)
        {
            // Null when the condition has no device; Is then compares each device Id against null,
            // and IsNot negates that result.
            var deviceId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullOperatorIs.Is:
                    return t => t is Ticket && (t as Ticket).RelatedDevice != null && (t as Ticket).RelatedDevice.Id == deviceId;
                case FullOperatorIs.IsNot:
                    // With condition device E, a ticket whose device is D matches; with condition
                    // device D, the same ticket does not.
                    return t => t is Ticket && !((t as Ticket).RelatedDevice != null && (t as Ticket).RelatedDevice.Id == deviceId);
                case FullOperatorIs.IsSet:
                    return t => t is Ticket && (t as Ticket).RelatedDevice != null;
                case FullOperatorIs.IsNotSet:
                    return t => t is Ticket && (t as Ticket).RelatedDevice == null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
