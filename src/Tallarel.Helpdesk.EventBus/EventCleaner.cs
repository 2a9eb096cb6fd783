/*
 * Deletes handled, exception-free handler events and their bus events in batches while more
 * handled handler events exist than HandledEventsClearLimit, then logs the totals. The loop
 * condition also counts failed handler events, but those are never deleted, so the loop ends
 * either when the count reaches the limit or when a batch removes nothing.
 */
namespace Tallarel.Helpdesk.EventBus
{
    using System.Linq;
    using Tallarel.nVision.Web.DomainCore.Logging;
    using Tallarel.Helpdesk.EventBus.Entities;

    /// <summary>
    /// Removes old handled events to avoid overgrown DB.
    /// </summary>
    public class EventCleaner
    {
        private readonly IEventsPersistenceContext _eventsPersistenceContext;
        private readonly IEventBusConfig _config;
        private readonly ILogger _logger;

        public EventCleaner(
            IEventsPersistenceContext eventsPersistenceContext,
            IEventBusConfig config,
            ILoggerFactory loggerFactory)
        {
            _eventsPersistenceContext = eventsPersistenceContext;
            _config = config;
            _logger = loggerFactory.Get();
        }

        public void Clean()
        {
            _logger.Info("Running event cleaner...");
            var removedHandlerEventsCount = 0;
            var removedEventsCount = 0;
            // Example: with a limit of 1000, a batch size of 200 and 1500 handled rows, none
            // failed, the batches leave 1300, 1100 and then 900 rows, and the loop ends.
            while (_eventsPersistenceContext.HandlerEvents.Count(he => he.Handled) > _config.HandledEventsClearLimit)
            {
                // No ordering is applied, so the database decides which rows a batch takes.
                var events = _eventsPersistenceContext.HandlerEvents
                    .Where(evnt => evnt.Handled)
                    .Where(evnt => evnt.Exception == null)
                    .Take(_config.EventCleanerBatchSize);

                var removedInBatch = 0;
                foreach (var handlerEvent in events)
                {
                    _eventsPersistenceContext.HandlerEvents.Remove(handlerEvent);
                    removedHandlerEventsCount++;
                    removedInBatch++;
                    var busEvent = _eventsPersistenceContext.Events.SingleOrDefault(e => e.Id == handlerEvent.EventId);
                    if (busEvent != null)
                    {
                        _eventsPersistenceContext.Events.Remove(busEvent);
                        removedEventsCount++;
                    }
                }
                // Saving after each batch lets the next Count see the deletions; without it the
                // loop condition would never change.
                _eventsPersistenceContext.SaveChanges();
                if (removedInBatch == 0)
                {
                    break;
                }
            }
            _logger.Info($"Removed {removedEventsCount} bus events and {removedHandlerEventsCount} handler events.");
        }
    }
}
