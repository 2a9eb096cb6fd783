namespace Tallarel.HelpDesk.Domain.Interface.Chat
{
    /// <summary>
    /// A chat event: queued on IChatEventsContext and handed to the IHandle handlers of its type by
    /// the chat event bus host; the chat repositories also raise it on the event bus, as any
    /// helpdesk event.
    /// </summary>
    public interface IChatDomainEvent : Tallarel.HelpDesk.Domain.Model.EventBus.IDomainEvent
    {
    }
}
