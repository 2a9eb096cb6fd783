/*
 * Builds the automation filter for a related-device department condition. The base builder casts
 * the condition, and after this class builds the lambda it folds away any type test that the
 * target type already decides. Each operator gives one lambda over the ticket's device department.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions.Operators;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.FilterBuilders.RelatedDevice
{
    internal class FromRelatedDeviceDepartmentConditionFilterBuilder : AFilterBuilder<RelatedDeviceDepartmentCondition>
    {
        /// <summary>
        /// Compares the department of a ticket's related device with the condition's; a ticket
        /// with no device, or whose device has no department, has no department set. Targets that
        /// are not tickets never match.
        /// </summary>
        protected override Expression<Func<TTarget, bool>> BuildFilter<TTarget>(RelatedDeviceDepartmentCondition condition)
        {
            // The argument's id is read once, here, so later changes to the condition do not reach
            // a filter that is already built.
            var departmentId = condition.Argument?.Id;
            switch (condition.Operator)
            {
                case FullOperatorIs.Is:
                    return t => t is Ticket && (t as Ticket).RelatedDevice != null && (t as Ticket).RelatedDevice.Department != null
                                && (t as Ticket).RelatedDevice.Department.Id == departmentId;
                case FullOperatorIs.IsNot:
                    // IsNot negates the whole Is test, so a ticket with RelatedDevice null gives
                    // !(false) and matches.
                    return t => t is Ticket && !((t as Ticket).RelatedDevice != null && (t as Ticket).RelatedDevice.Department != null
                                && (t as Ticket).RelatedDevice.Department.Id == departmentId);
                case FullOperatorIs.IsSet:
                    return t => t is Ticket && (t as Ticket).RelatedDevice != null && (t as Ticket).RelatedDevice.Department != null;
                case FullOperatorIs.IsNotSet:
                    // This is the exact negation of IsSet, but only for ticket targets.
                    return t => t is Ticket && ((t as Ticket).RelatedDevice == null || (t as Ticket).RelatedDevice.Department == null);
                default:
                    // Any other operator throws while the filter is being built.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
