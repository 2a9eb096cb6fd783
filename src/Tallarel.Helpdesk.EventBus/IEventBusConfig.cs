/*
 * Supplies the event bus's timeout, clear-limit and cleaner batch-size settings.
 */
namespace Tallarel.Helpdesk.EventBus
{
    public interface IEventBusConfig
    {
        int WaitTimeout { get; }

        int HandledEventsClearLimit { get; }

        int EventCleanerBatchSize { get; }
    }
}
