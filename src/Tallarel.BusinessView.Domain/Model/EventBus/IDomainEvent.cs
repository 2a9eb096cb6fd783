namespace Tallarel.BusinessView.Domain.Model.EventBus
{
    /// <summary>
    /// A domain event of the business view, handed by its event bus to the IHandle handlers.
    /// </summary>
    public interface IDomainEvent : Tallarel.Core.Domain.Model.EventBus.IDomainEvent
    {
    }
}
