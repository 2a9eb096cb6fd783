/*
 * Runs a fixed, ordered set of steps for each of three ticket domain events. Each concrete handler
 * takes its steps through its constructor and hands them to the generic base, which keeps them as
 * an array. On every event, Handle copies that array into a new queue and calls each step's Handle
 * with the same event in turn, so the order of the base constructor arguments is the order of
 * execution.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Handlers.Sagas
{
    using DomainEvents = Tallarel.Helpdesk.Tickets.DomainEvents;

    public class TicketAddedSequenceHander : SequenceHandler<ISequenceElement<DomainEvents.TicketAdded>, DomainEvents.TicketAdded>
    {
        public TicketAddedSequenceHander(
            Tickets.CheckSLAOnTicketAdded checkSlaOnTicketAdded,
            Tickets.NotifyViaSignalROnTicketAdded notifyViaSignalROnTicketAdded)
            : base(checkSlaOnTicketAdded, notifyViaSignalROnTicketAdded)
        {
        }
    }

    public class TicketCommentAddedSequenceHandler : SequenceHandler<ISequenceElement<DomainEvents.TicketCommentAdded>, DomainEvents.TicketCommentAdded>
    {
        public TicketCommentAddedSequenceHandler(
            Tickets.CheckSLAOnCommentAdded checkSlaOnCommentAdded,
            Tickets.NotifyViaSignalROnTicketCommentAdded notifyViaSignalROnTicketCommentAdded)
            : base(checkSlaOnCommentAdded, notifyViaSignalROnTicketCommentAdded)
        {
        }
    }

    /// <summary>
    /// The two SLA metric checks run before the SignalR notification, because that is the order of
    /// the arguments passed to base.
    /// </summary>
    public class TicketUpdatedSequenceHandler : SequenceHandler<ISequenceElement<DomainEvents.TicketUpdated>, DomainEvents.TicketUpdated>
    {
        public TicketUpdatedSequenceHandler(
            Tickets.CheckSLAMetricOnTicketUpdated checkSlaMetricOnTicketUpdated,
            Tickets.CheckSLAMetricRunningOnTicketUpdated checkSlaMetricRunningOnTicketUpdated,
            Tickets.NotifyViaSignalROnTicketUpdated notifyViaSignalROnTicketUpdated)
            : base(checkSlaMetricOnTicketUpdated, checkSlaMetricRunningOnTicketUpdated, notifyViaSignalROnTicketUpdated)
        {
        }
    }
    public abstract class SequenceHandler<TElement, TDomainEvent> : IHandle<TDomainEvent>
        where TElement : class, ISequenceElement<TDomainEvent>
        where TDomainEvent : class, IDomainEvent
    {
        /// <summary>
        /// Assigned once by the constructor; Handle only reads it, so the step list stays the same
        /// for the life of the handler.
        /// </summary>
        private TElement[] _handlers;


        protected SequenceHandler(params TElement[] handlers)
        {
            RegisterSagaHandlers(handlers);
        }

        public void Handle(TDomainEvent domainEvent)
        {
            // A new queue per call means each event walks the full list, and no call uses up
            // another call's steps.
            Queue<TElement> handlers = GetSagaHandlers();

            // Dequeue runs before the count check, so at least one step must be registered;
            // Dequeue on an empty queue throws InvalidOperationException.
            do
            {
                TElement handler = handlers.Dequeue();
                // Steps run synchronously; if one throws, the exception leaves Handle and the
                // later steps for that event do not run.
                handler.Handle(domainEvent);
            } while (handlers.Count != 0);
        }

        private Queue<TElement> GetSagaHandlers()
        {
            return new Queue<TElement>(_handlers);
        }

        private void RegisterSagaHandlers(TElement[] handlers)
        {
            _handlers = handlers;
        }
    }


}
