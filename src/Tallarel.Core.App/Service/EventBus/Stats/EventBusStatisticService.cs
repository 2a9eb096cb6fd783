/*
 * Reports on the event bus tables: per-type counts and handler timings, a time-bucketed load
 * series, PostgreSQL row estimates, and counts of failed and unhandled events. Aggregations are
 * raw PostgreSQL queries sent through IRawSqlContext against the configured schema, while lookups
 * and counts go through the Entity Framework sets of IEventsPersistenceContext. Type names are
 * grouped by the text before their first comma, with split_part in SQL and Split in C#, so values
 * that differ only after that comma share a row.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Tallarel.Core.App.Helper.Utils;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Interface.EventBus.Stats;
using Tallarel.Core.Domain.Model;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Domain.Model.EventBus.Stats;
using Tallarel.nVision.Web.DomainCore;
using Npgsql;

namespace Tallarel.Core.App.Service.EventBus.Stats
{
    public class EventBusStatisticService<THandlerEvent, THandlerGroup> : IEventBusStatisticService<THandlerGroup>
        where THandlerEvent : HandlerEvent<THandlerGroup>
        where THandlerGroup : Enum
    {
        private readonly IEventsPersistenceContext<THandlerEvent, THandlerGroup> _eventsPersistenceContext;
        private readonly IRawSqlContext _rawSqlContext;
        private readonly IRdbmsConfig _rdbmsConfig;

        public EventBusStatisticService(
            IEventsPersistenceContext<THandlerEvent, THandlerGroup> eventsPersistenceContext,
            IRdbmsConfig rdbmsConfig,
            IRawSqlContext rawSqlContext)
        {
            _eventsPersistenceContext = eventsPersistenceContext;
            _rawSqlContext = rawSqlContext;
            _rdbmsConfig = rdbmsConfig;
        }

        /// <summary>
        /// Every raw query puts this schema in front of its table names.
        /// </summary>
        protected string SchemaName => _rdbmsConfig.DefaultSchema;


        public async Task<List<DomainEventStats>> DomainEventStats()
        {
            // split_part with index 1 keeps the text before the first comma, so "A.B, C" and "A.B,
            // D" are counted together as "A.B". Rows come out most frequent first.
            var query = $@"
                select
                  split_part(be.""DomainEventType"", ',', 1) as ""DomainEventType"",
                  count(*) as ""Count""
                from {SchemaName}.""BusEvents"" as be
                group by split_part(be.""DomainEventType"", ',', 1)
                order by ""Count"" desc;
                ";

            return (await _rawSqlContext.RawSqlQueryAsync<DomainEventStats>(query)).ToList();
        }

        public async Task<EventStats> GetHandlerEventStats(int handlerEventId)
        {
            // SingleAsync throws when no handler event has this id.
            var handlerEventStats = await _eventsPersistenceContext.HandlerEvents
                .Where(e => e.Id == handlerEventId)
                .Select(e => new { e.HandlerType, e.HandlingDuration }).SingleAsync();

            return new EventStats
            {
                Type = handlerEventStats.HandlerType.Split(',').First(),
                HandlingDuration = handlerEventStats.HandlingDuration
            };
        }

        public Task<int[]> GetUnhandledHandlerEvents()
        {
            return _eventsPersistenceContext.HandlerEvents
                .Where(e => !e.Handled)
                .Select(e => e.Id)
                .ToArrayAsync();
        }

        public async Task<List<HandlerStats>> HandlerStats()
        {
            // count(Exception) counts only rows whose Exception is not null, giving failures per
            // type, while count(*) counts every row. avg, max, min and sum skip null durations,
            // and the types with the largest total duration come first.
            var query = $@"
                select
                  split_part(he.""HandlerType"", ',', 1) as ""HandlerType"",
                  count(*) as ""EventCount"",
                  count(he.""Exception"") as ""ExceptionCount"",
                  avg(he.""HandlingDuration"") as ""AvgHandlingDuration"",
                  max(he.""HandlingDuration"") as ""MaxHandlingDuration"",
                  min(he.""HandlingDuration"") as ""MinHandlingDuration"",
                  sum(he.""HandlingDuration"") as ""TotalHandlingDuration""
                from {SchemaName}.""HandlerEvents"" as he
                group by split_part(he.""HandlerType"", ',', 1)
                order by ""TotalHandlingDuration"" desc;
                ";

            return (await _rawSqlContext.RawSqlQueryAsync<HandlerStats>(query)).ToList();
        }


        public async Task<List<LoadStats>> Statistic(DateTime start, DateTime stop, Interval interval, BusEventType eventType)
        {
            // Both ends are truncated to the interval so they line up with the date_trunc buckets
            // in the query. Otherwise generate_series moments would not match the grouped moments
            // and the joins would find nothing. For example, 10:37:12 with Hour becomes 10:00:00.
            switch (interval)
            {
                // Only this case marks the result as Utc, so "O" appends a Z, while the other
                // cases produce Unspecified values with no suffix. PostgreSQL ignores a zone in a
                // literal cast to timestamp without time zone, so the truncated moments are
                // compared as written. Every case drops fractions of a second.
                case Interval.Second:
                    start = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second, DateTimeKind.Utc);
                    stop = new DateTime(stop.Year, stop.Month, stop.Day, stop.Hour, stop.Minute, stop.Second, DateTimeKind.Utc);
                    break;
                case Interval.Minute:
                    start = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, 0);
                    stop = new DateTime(stop.Year, stop.Month, stop.Day, stop.Hour, stop.Minute, 0);
                    break;
                case Interval.Hour:
                    start = new DateTime(start.Year, start.Month, start.Day, start.Hour, 0, 0);
                    stop = new DateTime(stop.Year, stop.Month, stop.Day, stop.Hour, 0, 0);
                    break;
                case Interval.Day:
                    start = new DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
                    stop = new DateTime(stop.Year, stop.Month, stop.Day, 0, 0, 0);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(interval), interval, null);
            }

            // generate_series yields every bucket from start to stop in steps of one interval, for
            // example 10:00, 11:00 and 12:00 for Hour. The left joins with coalesce put 0 in
            // buckets that have no creations or handles. The name of eventType is used as the
            // table name. Pending counts events created by a bucket that are unhandled or handled
            // in a later bucket: one created at 10:20 and handled at 12:05 is pending at 10:00 and
            // 11:00 but not at 12:00.
            var query = $@"
                with timeline_series as (
                  select
                    moment,
                    0 as blank_count
                  from generate_series('{start.ToString("O")}'::timestamp, '{stop.ToString("O")}'::timestamp, '1 {interval.ToString().ToLower()}') as moment
                ),
                created_events as (
                  select
                    date_trunc('{interval.ToString().ToLower()}', ""CreationDate"") as moment,
                    count(*) as creations
                  from {SchemaName}.""{eventType}"" as he
                  where date_trunc('{interval.ToString().ToLower()}', he.""CreationDate"") between '{start.ToString("O")}'::timestamp and '{stop.ToString("O")}'::timestamp
                  group by date_trunc('{interval.ToString().ToLower()}', ""CreationDate"")
                ),
                handled_events as (
                  select
                    date_trunc('{interval.ToString().ToLower()}', ""HandleTimestamp"") as moment,
                    count(*) as handles
                  from {SchemaName}.""{eventType}"" as he
                  where date_trunc('{interval.ToString().ToLower()}', he.""HandleTimestamp"") between '{start.ToString("O")}'::timestamp and '{stop.ToString("O")}'::timestamp
                  group by date_trunc('{interval.ToString().ToLower()}', ""HandleTimestamp"")
                )
                select
                  timeline_series.moment,
                  coalesce(created_events.creations, timeline_series.blank_count) as creations,
                  coalesce(handled_events.handles, timeline_series.blank_count) as handles,
                  (select count(*) from {SchemaName}.""{eventType}"" as he where date_trunc('{interval.ToString().ToLower()}', ""CreationDate"") <= timeline_series.moment and (not ""Handled"" or date_trunc('{interval.ToString().ToLower()}', ""HandleTimestamp"") > timeline_series.moment)) as pending
                from timeline_series
                left outer join created_events on created_events.moment = timeline_series.moment
                left outer join handled_events on handled_events.moment = timeline_series.moment
                order by timeline_series.moment;
            ";

            return (await _rawSqlContext.RawSqlQueryAsync<LoadStats>(query)).ToList();
        }

        public async Task<List<TableStats>> TableStatistics()
        {
            // n_live_tup is PostgreSQL's statistics estimate of live rows, not an exact count, and
            // only user tables in the configured schema are listed.
            var query = $@"
                SELECT
                  schemaname,
                  relname AS ""TableName"",
                  n_live_tup AS ""EstimatedRowCount""
                FROM pg_stat_user_tables
                WHERE schemaname='{SchemaName}'
                ORDER BY schemaname, n_live_tup DESC;
            ";

            return (await _rawSqlContext.RawSqlQueryAsync<TableStats>(query)).ToList();
        }

        /// <summary>
        /// Returned as a query so callers can page or filter it before it runs in the database,
        /// with the newest failures first.
        /// </summary>
        public IQueryable<HandlerEvent<THandlerGroup>> FailedHandlerEvents =>
            _eventsPersistenceContext.HandlerEvents.Where(he => he.Exception != null).OrderByDescending(he => he.CreationDate);

        /// <summary>
        /// Each of these count properties starts a new database query every time it is read.
        /// </summary>
        public Task<int> FailedHandlerEventsCount => _eventsPersistenceContext.HandlerEvents.CountAsync(e => e.Exception != null);

        public Task<int> TotalBusEventsCount => _eventsPersistenceContext.BusEvents.CountAsync();

        public Task<int> TotalHandlerEventsCount => _eventsPersistenceContext.HandlerEvents.CountAsync();

        public Task<int> UnhandledBusEventsCount => _eventsPersistenceContext.BusEvents.CountAsync(e => !e.Handled);

        public Task<int> UnhandledHandlerEventsCount => _eventsPersistenceContext.HandlerEvents.CountAsync(e => !e.Handled);
    }
}
