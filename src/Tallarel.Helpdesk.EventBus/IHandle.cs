/*
 * Handlers implement this per domain event type; because the parameter is contravariant, a handler
 * of a base event also serves derived events.
 */
namespace Tallarel.Helpdesk.EventBus
{
    public interface IHandle<in T>
        where T : class, IDomainEvent
    {
        void Handle(T domainEvent);
    }
}
