/*
 * Buffers chat domain events in a thread-safe FIFO queue and calls every registered signal action
 * each time an event is added. Consumers register a signal, then drain the queue with TryDequeue
 * when signalled.
 */
using Tallarel.HelpDesk.Domain.Interface.Chat;
using System;
using System.Collections.Concurrent;

namespace Tallarel.HelpDesk.App.Service.Chat
{
    public class ChatEventsContext : IChatEventsContext
    {
        private readonly ConcurrentQueue<IChatDomainEvent> _chatEvents;
        private Action _signal;

        public ChatEventsContext()
        {
            _chatEvents = new ConcurrentQueue<IChatDomainEvent>();
        }

        public void Enqueue(IChatDomainEvent domainEvent)
        {
            _chatEvents.Enqueue(domainEvent);
            // The signal runs synchronously on the enqueuing thread, after the event is queued, so
            // a handler that dequeues will find it.
            _signal?.Invoke();
        }

        public void RegisterSignalAction(Action signal)
        {
            // Multicast delegate: each registration adds another callback, and all of them run on
            // every Enqueue.
            _signal += signal;
        }

        public bool TryDequeue(out IChatDomainEvent domainEvent)
        {
            return _chatEvents.TryDequeue(out domainEvent);
        }
    }
}
