namespace Tallarel.HelpDesk.Domain.Model.EventBus
{
    /// <summary>
    /// A helpdesk domain event: the helpdesk event bus stores it among its HandlerGroups and hands
    /// it to the IHandle handlers, as any core domain event.
    /// </summary>
    public interface IDomainEvent : Tallarel.Core.Domain.Model.EventBus.IDomainEvent
    {
    }
}
