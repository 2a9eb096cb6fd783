/*
 * Queue of chat domain events with a registered signal action. TryDequeue reports through its
 * result whether an event was taken.
 */
using System;

namespace Tallarel.HelpDesk.Domain.Interface.Chat
{
    public interface IChatEventsContext
    {
        void RegisterSignalAction(Action signal);
        void Enqueue(IChatDomainEvent domainEvent);
        bool TryDequeue(out IChatDomainEvent domainEvent);
    }
}
