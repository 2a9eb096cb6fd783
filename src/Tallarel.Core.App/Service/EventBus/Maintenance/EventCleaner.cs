/*
 * Deletes events that were handled without an exception from the HandlerEvents and BusEvents
 * tables of the configured schema, using two raw SQL statements, then logs how many rows each
 * removed and how long it took. Handler rows go first, so a bus event becomes deletable in the
 * same run once the handler rows that pointed to it are gone. A bus event still referenced by any
 * remaining handler row, for example one that failed or is still pending, is kept.
 */
using System.Diagnostics;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Npgsql;

namespace Tallarel.Core.App.Service.EventBus.Maintenance
{
    public class EventCleaner<THandlerEvent, THandlerGroup> 
        where THandlerEvent : HandlerEvent<THandlerGroup>
        where THandlerGroup : System.Enum
    {
        private readonly IEventsPersistenceContext<THandlerEvent, THandlerGroup> _eventsPersistenceContext;
        private readonly IRawSqlContext _rawSqlContext;
        private readonly ILogger _logger;
        private readonly IRdbmsConfig _rdbmsConfig;

        public EventCleaner(IEventsPersistenceContext<THandlerEvent, THandlerGroup> eventsPersistenceContext,
            IRawSqlContext rawSqlContext,
            ILoggerFactory loggerFactory,
            IRdbmsConfig rdbmsConfig)
        {
            _eventsPersistenceContext = eventsPersistenceContext;
            _rawSqlContext = rawSqlContext;
            _logger = loggerFactory.Get();
            _rdbmsConfig = rdbmsConfig;
        }

        public void Clean()
        {
            _rawSqlContext.SetRawCommandTimeout();
            var stopwatch = Stopwatch.StartNew();
            _logger.Info($"{typeof(THandlerGroup).FullName}: Running event cleaner...");

            var deleteHandlerEventsStatement = $"DELETE FROM {_rdbmsConfig.DefaultSchema}.\"HandlerEvents\" WHERE \"Handled\"=True AND \"Exception\" IS NULL";
            var removedHandlerEvents = _rawSqlContext.ExecuteSqlCommand(deleteHandlerEventsStatement);


            // Running this statement before the handler delete would keep bus events whose handler
            // rows are only removed afterwards, leaving them until the next run.
            var deleteBusEventsStatement = $"DELETE FROM {_rdbmsConfig.DefaultSchema}.\"BusEvents\" WHERE \"Handled\"=True AND \"Exception\" IS NULL AND " +
                                           $"NOT EXISTS (SELECT 1 FROM {_rdbmsConfig.DefaultSchema}.\"HandlerEvents\" he WHERE he.\"EventId\" = {_rdbmsConfig.DefaultSchema}.\"BusEvents\".\"Id\")";

            
            var removedBusEvents = _rawSqlContext.ExecuteSqlCommand(deleteBusEventsStatement);

            _logger.Info($"{typeof(THandlerGroup).FullName}: Removed {removedBusEvents} bus events " +
                         $"and {removedHandlerEvents} handler events. " +
                         $"Time {stopwatch.ElapsedMilliseconds}ms");
        }
    }
}
