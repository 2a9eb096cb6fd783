using Tallarel.Core.Domain.Model.EventBus;

namespace Tallarel.Core.Domain.Interface.EventBus
{
    /// <summary>
    /// Untyped base of IHandle&lt;T&gt;, so handlers of any event type can be listed together.
    /// </summary>
    public interface IHandle
    {
    }

    /// <summary>
    /// A handler for a single domain event type; T must be a reference type.
    /// </summary>
    public interface IHandle<in T> : IHandle where T : class, IDomainEvent
    {
        void Handle(T domainEvent);
    }
}
