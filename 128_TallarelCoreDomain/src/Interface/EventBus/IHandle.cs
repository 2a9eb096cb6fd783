using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.Core.Domain.Interface.EventBus
{
    /// <summary>
    /// A handler for a single domain event type; T must be a reference type.
    /// </summary>
    public interface IHandle<in T> : IHandle where T : class, IDomainEvent
    {
        void Handle(T domainEvent);
    }
}
