namespace Tallarel.Helpdesk.EventBus
{
    /// <summary>
    ///     Entry point for EventBus functionality. Based on interface segregation.
    /// </summary>
    public interface IEventBus
    {
        /// <summary>
        /// Persists the event as JSON with its type name for later dispatch.
        /// </summary>
        void Trigger<T>(T domainEvent) where T : class, IDomainEvent;

        void StartEventProcessing();
    }
}
