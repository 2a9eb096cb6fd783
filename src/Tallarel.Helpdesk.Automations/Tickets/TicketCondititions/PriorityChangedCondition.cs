/*
 * Holds a priority automation condition, an operator plus a priority Guid, and turns it into a
 * predicate over ticket events through the companion extend class. The condition is only data. The
 * extend class casts it, switches on the operator and returns a lambda. Change operators test the
 * old or new priority id on a priority-change event. Is operators test the ticket's current
 * priority on any ticket event. Ranking operators compare the Order values they fetch from the
 * priority repository each time the predicate runs, not when it is built.
 */
using System;
using System.Linq;
using Tallarel.Conditionals;
using Tallarel.Helpdesk.Automations.Base;
using Tallarel.Helpdesk.CategoriesAndPriorities;
using Tallarel.Helpdesk.DomainCore;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Exceptions;
using Tallarel.Helpdesk.Tickets;
using Condition = Tallarel.Helpdesk.DomainModel.Automations.Condition;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketCondititions
{
    public class PriorityChangedCondition : Condition, IEntity<Guid>, ITicketConditionType, IExtendedCondition
    {
        /// <summary>
        /// Fixed to TicketPriority for every instance, whatever operator or argument is stored.
        /// </summary>
        public TicketConditionType Type
        {
            get
            {
                return TicketConditionType.TicketPriority;
            }
        }

        /// <summary>
        /// Chooses which lambda the extend class returns. A value with no case there makes that
        /// Filter throw ArgumentOutOfRangeException.
        /// </summary>
        public FullChangedWithDefaultAndComparisionOperator Operator { get; set; }

        /// <summary>
        /// The priority id that operators compare against. The Changed, NotChanged and Default
        /// operators ignore it, so any Guid may be stored for them.
        /// </summary>
        public Guid Argument { get; set; }

        /// <summary>
        /// The subject parameter becomes Argument. Nothing here checks that it names an existing
        /// priority.
        /// </summary>
        public PriorityChangedCondition(FullChangedWithDefaultAndComparisionOperator @operator, Guid subject)
        {
            Operator = @operator;
            Argument = subject;
        }

        /// <summary>
        /// Parameterless constructor for Entity Framework materialisation.
        /// </summary>
        protected PriorityChangedCondition()
        {
        }

        /// <summary>
        /// Evaluation goes through PriorityChangedConditionExtend. Calling this directly always
        /// throws.
        /// </summary>
        public override Func<TTarget, bool> Filter<TTarget>()
        {
            throw new NotSupportedException("Use condition extend instead");
        }

        /// <summary>
        /// Explicit interface member that exposes the Id inherited from Condition as the IEntity
        /// key.
        /// </summary>
        Guid IEntity<Guid>.Id => base.Id;
    }

    /// <summary>
    /// Builds predicates for a PriorityChangedCondition. Its own Filter throws, so this class is
    /// the only way to evaluate that condition.
    /// </summary>
    public class PriorityChangedConditionExtend : IConditionExtend
    {
        /// <summary>
        /// Only the returned lambdas read this field, so Default and Get run each time a predicate
        /// is evaluated, not when Filter is called.
        /// </summary>
        private readonly IPriorityRepository _priorityRepository;
        public PriorityChangedConditionExtend(IPriorityRepository priorityRepository)
        {
            _priorityRepository = priorityRepository;
        }

        public Func<T, bool> Filter<T>(IExtendedCondition extendedCondition)
        {
            // This is a direct cast, so passing any other IExtendedCondition type throws
            // InvalidCastException before any operator is examined.
            var condition = (PriorityChangedCondition) extendedCondition;
            switch (condition.Operator)
            {
                // The Changed* operators look only at TicketPriorityChangedEvent. NotChanged
                // matches every other input, including inputs that are not events.
                case FullChangedWithDefaultAndComparisionOperator.Changed:
                    return t => t is TicketPriorityChangedEvent;
                case FullChangedWithDefaultAndComparisionOperator.NotChanged:
                    return t => !(t is TicketPriorityChangedEvent);
                case FullChangedWithDefaultAndComparisionOperator.ChangedTo:
                    // For example, with Argument equal to priority A's id, a change from B to A
                    // matches, and a change from A to B does not.
                    return t => t is TicketPriorityChangedEvent && (t as TicketPriorityChangedEvent).NewPriorityId == condition.Argument;
                // ChangedToOtherThan and ChangedFromOtherThan still require a priority-change
                // event. Other events never match them.
                case FullChangedWithDefaultAndComparisionOperator.ChangedToOtherThan:
                    return t => t is TicketPriorityChangedEvent && (t as TicketPriorityChangedEvent).NewPriorityId != condition.Argument;
                case FullChangedWithDefaultAndComparisionOperator.ChangedFrom:
                    return t => t is TicketPriorityChangedEvent && (t as TicketPriorityChangedEvent).OldPriorityId == condition.Argument;
                case FullChangedWithDefaultAndComparisionOperator.ChangedFromOtherThan:
                    return t => t is TicketPriorityChangedEvent && (t as TicketPriorityChangedEvent).OldPriorityId != condition.Argument;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToDefault:
                    // Default.Id is read on every evaluation, so changing the default priority
                    // changes which events match a predicate that was already built.
                    return t => t is TicketPriorityChangedEvent && (t as TicketPriorityChangedEvent).NewPriorityId == _priorityRepository.Default.Id;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToOtherThanDefault:
                    return t => t is TicketPriorityChangedEvent && (t as TicketPriorityChangedEvent).NewPriorityId != _priorityRepository.Default.Id;
                // A lower Order is higher priority. Both the new priority and the Argument are
                // looked up on every call.
                case FullChangedWithDefaultAndComparisionOperator.ChangedToHigherThan:
                    // For example, if the new priority has Order 1 and the Argument's priority has
                    // Order 2, then 1 < 2 is true and the ticket moved to a higher priority.
                    return t => t is TicketPriorityChangedEvent && _priorityRepository.Get((t as TicketPriorityChangedEvent).NewPriorityId).Order < _priorityRepository.Get(condition.Argument).Order;
                case FullChangedWithDefaultAndComparisionOperator.ChangedToLowerThan:
                    return t => t is TicketPriorityChangedEvent && _priorityRepository.Get((t as TicketPriorityChangedEvent).NewPriorityId).Order > _priorityRepository.Get(condition.Argument).Order;
                // This negates the opposite strict test, so equal Order values match both
                // OrEqualTo forms.
                case FullChangedWithDefaultAndComparisionOperator.ChangedToHigherThanOrEqualTo:
                    // For example, with new Order 2 and Argument Order 2, !(2 > 2) is true. With
                    // new Order 3, !(3 > 2) is false.
                    return t => t is TicketPriorityChangedEvent && !(_priorityRepository.Get((t as TicketPriorityChangedEvent).NewPriorityId).Order > _priorityRepository.Get(condition.Argument).Order);
                case FullChangedWithDefaultAndComparisionOperator.ChangedToLowerThanOrEqualTo:
                    return t => t is TicketPriorityChangedEvent && !(_priorityRepository.Get((t as TicketPriorityChangedEvent).NewPriorityId).Order < _priorityRepository.Get(condition.Argument).Order);
                // The Is* operators read the ticket's current priority through any TicketEvent,
                // whether or not the priority changed.
                case FullChangedWithDefaultAndComparisionOperator.Is:
                    // Compares the ticket's current Priority.Id directly, without the repository,
                    // so any ticket event matches once the ticket holds that priority.
                    return t => t is TicketEvent && (t as TicketEvent).Ticket.Priority.Id == condition.Argument;
                case FullChangedWithDefaultAndComparisionOperator.IsNot:
                    return t => t is TicketEvent && (t as TicketEvent).Ticket.Priority.Id != condition.Argument;

                case FullChangedWithDefaultAndComparisionOperator.IsDefault:
                    // Uses the same per-call Default lookup as ChangedToDefault, applied to the
                    // ticket's current priority instead of the event's new one.
                    return t => t is TicketEvent && (t as TicketEvent).Ticket.Priority.Id == _priorityRepository.Default.Id;
                case FullChangedWithDefaultAndComparisionOperator.IsNotDefault:
                    return t => t is TicketEvent && (t as TicketEvent).Ticket.Priority.Id != _priorityRepository.Default.Id;

                case FullChangedWithDefaultAndComparisionOperator.IsHigherThan:
                    // The ticket's own priority is reloaded through Get by id to obtain its Order,
                    // rather than read from Ticket.Priority.
                    return t => t is TicketEvent && _priorityRepository.Get((t as TicketEvent).Ticket.Priority.Id).Order < _priorityRepository.Get(condition.Argument).Order;
                case FullChangedWithDefaultAndComparisionOperator.IsLowerThan:
                    return t => t is TicketEvent && _priorityRepository.Get((t as TicketEvent).Ticket.Priority.Id).Order > _priorityRepository.Get(condition.Argument).Order;
                case FullChangedWithDefaultAndComparisionOperator.IsHigherThanOrEqualTo:
                    // For example, with the ticket at Order 2 and the Argument at Order 2, this
                    // matches, and IsLowerThanOrEqualTo matches too.
                    return t => t is TicketEvent && !(_priorityRepository.Get((t as TicketEvent).Ticket.Priority.Id).Order > _priorityRepository.Get(condition.Argument).Order);
                case FullChangedWithDefaultAndComparisionOperator.IsLowerThanOrEqualTo:
                    return t => t is TicketEvent && !(_priorityRepository.Get((t as TicketEvent).Ticket.Priority.Id).Order < _priorityRepository.Get(condition.Argument).Order);
            }
            // Reached for any operator without a case above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
