using Tallarel.Helpdesk.EventBus.Entities;

namespace Tallarel.Helpdesk.EventBus.Serialization
{
    /// <summary>
    ///     Wrapper for JSON until another solution found.
    /// </summary>
    public interface IDomainEventSerializer
    {
        string Serialize(IDomainEvent domainEvent);

        /// <summary>
        /// Needs the handler record's type name and payload; nothing else on it is read.
        /// </summary>
        IDomainEvent Deserialize(HandlerEvent handlerEvent);
    }
}
