/*
 * A single saga step that handles one kind of class-type domain event.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Handlers.Sagas
{
    public interface ISequenceElement<T> where T : class, IDomainEvent
    {
        void Handle(T domainEvent);
    }
}
