namespace Tallarel.Core.Domain.Model.EventBus
{
    /// <summary>
    /// Marks a domain event that the event bus stores and hands to its IHandle handlers.
    /// </summary>
    public interface IDomainEvent
    {
    }
}
