namespace Tallarel.SecurityDashboard.DomainModel.DomainEvents
{
    /// <summary>
    /// A dashboard domain event: the dashboard's event bus stores it and hands it to the IHandle
    /// handlers, as any core domain event.
    /// </summary>
    public interface IDomainEvent : Tallarel.Core.Domain.Model.EventBus.IDomainEvent
    {
    }
}
