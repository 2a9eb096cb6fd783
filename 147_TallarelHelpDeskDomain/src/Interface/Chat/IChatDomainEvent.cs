namespace Tallarel.HelpDesk.Domain.Interface.Chat
{
    /// <summary>
    /// A chat event: queued on IChatEventsContext and handed to the IHandle handlers of its type by
    /// the chat event bus host, outside the stored event bus.
    /// </summary>
    public interface IChatDomainEvent : Tallarel.Core.Domain.Model.EventBus.IDomainEvent
    {
    }
}
