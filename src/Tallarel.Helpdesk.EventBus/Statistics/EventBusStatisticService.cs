/*
 * Read-only monitoring over the event tables. Counts and the failed-event list use LINQ over the
 * persistence context. The grouped, time-series and table-size figures come from raw PostgreSQL
 * queries using split_part, generate_series, date_trunc and pg_stat_user_tables, and for
 * DomainEventStats and HandlerStats the column aliases match the property names of the row classes
 * below.
 */
namespace Tallarel.Helpdesk.EventBus.Statistics
{
    using Tallarel.Helpdesk.EventBus.Entities;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    class EventBusStatisticService : IEventBusStatisticService
    {
        /// <summary>
        /// Every query uses this context, and each property read runs a new database query.
        /// </summary>
        private readonly IEventsPersistenceContext _eventsPersistenceContext;

        public EventBusStatisticService(IEventsPersistenceContext eventsPersistenceContext)
        {
            _eventsPersistenceContext = eventsPersistenceContext;
        }

        /// <summary>
        /// Bus events still waiting to be fanned out into handler events.
        /// </summary>
        public int UnhandledBusEventsCount
        {
            get { return _eventsPersistenceContext.Events.Count(e => e.Handled == false); }
        }

        public int TotalBusEventsCount
        {
            get { return _eventsPersistenceContext.Events.Count(); }
        }

        public int UnhandledHandlerEventsCount
        {
            get { return _eventsPersistenceContext.HandlerEvents.Count(e => e.Handled == false); }
        }

        public int FailedHandlerEventsCount 
        {
            // This includes handler events that failed during deserialization as well as those
            // that failed in Handle, since both paths store Exception.
            get { return _eventsPersistenceContext.HandlerEvents.Count(e => e.Exception != null); }
        }

        public int TotalHandlerEventsCount
        {
            get { return _eventsPersistenceContext.HandlerEvents.Count(); }
        }

        public List<HandlerStats> HandlerStats()
        {
            // split_part keeps the text before the first comma, so a name such as 'Ns.Foo, Asm'
            // becomes 'Ns.Foo' and names that differ only in assembly details group together.
            // count(he."Exception") counts only non-null values, which are the failures. Rows are
            // sorted by total handling time, so the costliest handler comes first.
            return _eventsPersistenceContext.RawSqlQuery<HandlerStats>(@"
                select
                  split_part(he.""HandlerType"", ',', 1) as ""HandlerType"",
                  count(*) as ""EventCount"",
                  count(he.""Exception"") as ""ExceptionCount"",
                  avg(he.""HandlingDuration"") as ""AvgHandlingDuration"",
                  max(he.""HandlingDuration"") as ""MaxHandlingDuration"",
                  min(he.""HandlingDuration"") as ""MinHandlingDuration"",
                  sum(he.""HandlingDuration"") as ""TotalHandlingDuration""
                from helpdesk.""HandlerEvents"" as he
                group by split_part(he.""HandlerType"", ',', 1)
                order by ""TotalHandlingDuration"" desc;
                ").ToList();
        }

        public List<DomainEventStats> DomainEventStats()
        {
            // Uses the same split_part grouping over bus events and gives one count per domain
            // event type, largest first.
            return _eventsPersistenceContext.RawSqlQuery<DomainEventStats>(@"
                select
                  split_part(be.""DomainEventType"", ',', 1) as ""DomainEventType"",
                  count(*) as ""Count""
                from helpdesk.""BusEvents"" as be
                group by split_part(be.""DomainEventType"", ',', 1)
                order by ""Count"" desc;
                ").ToList();
        }

        public List<LoadStats> Statistic(DateTime start, DateTime stop, Interval interval, BusEventType eventType)
        {
            // Both bounds are cut down to the start of their interval so they line up with
            // date_trunc buckets and generate_series steps. Example: Hour turns 10:47:12 into
            // 10:00:00 and 13:05:00 into 13:00:00.
            switch (interval)
            {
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
                // Any other Interval value is rejected before any SQL is built.
                default: throw new ArgumentOutOfRangeException(nameof(interval), interval, null);
            }
            // The lower-cased interval name serves both as the generate_series step ('1 hour') and
            // as the date_trunc unit, so the enum names must be PostgreSQL units. The eventType
            // name is used as the table name. generate_series yields one row per step, and
            // coalesce turns steps without events into zero. pending counts events created at or
            // before a step and handled after it or not handled yet.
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
                  from helpdesk.""{eventType}"" as he
                  where date_trunc('{interval.ToString().ToLower()}', he.""CreationDate"") between '{start.ToString("O")}'::timestamp and '{stop.ToString("O")}'::timestamp
                  group by date_trunc('{interval.ToString().ToLower()}', ""CreationDate"")
                ),
                handled_events as (
                  select
                    date_trunc('{interval.ToString().ToLower()}', ""HandleTimestamp"") as moment,
                    count(*) as handles
                  from helpdesk.""{eventType}"" as he
                  where date_trunc('{interval.ToString().ToLower()}', he.""HandleTimestamp"") between '{start.ToString("O")}'::timestamp and '{stop.ToString("O")}'::timestamp
                  group by date_trunc('{interval.ToString().ToLower()}', ""HandleTimestamp"")
                )
                select
                  timeline_series.moment,
                  coalesce(created_events.creations, timeline_series.blank_count) as creations,
                  coalesce(handled_events.handles, timeline_series.blank_count) as handles,
                  (select count(*) from helpdesk.""{eventType}"" as he where date_trunc('{interval.ToString().ToLower()}', ""CreationDate"") <= timeline_series.moment and (not ""Handled"" or date_trunc('{interval.ToString().ToLower()}', ""HandleTimestamp"") > timeline_series.moment)) as pending
                from timeline_series
                left outer join created_events on created_events.moment = timeline_series.moment
                left outer join handled_events on handled_events.moment = timeline_series.moment
                order by timeline_series.moment;
            ";
            // The series includes stop because it falls on a step from start, so the Hour example
            // above gives four rows, from 10:00 to 13:00. Dates enter the SQL as round-trip "O"
            // strings cast to timestamp.
            return _eventsPersistenceContext.RawSqlQuery<LoadStats>(query).ToList();
        }

        public List<TableStats> TableStatistics()
        {
            // This covers every user table in the database, not only the event tables. n_live_tup
            // is PostgreSQL's estimate of live rows, and rows are ordered largest first within
            // each schema.
            return _eventsPersistenceContext.RawSqlQuery<TableStats>(@"
                SELECT
                  schemaname,
                  relname AS ""TableName"",
                  n_live_tup AS ""EstimatedRowCount""
                FROM pg_stat_user_tables 
                ORDER BY schemaname, n_live_tup DESC;
            ").ToList();
        }

        /// <summary>
        /// Returns a deferred query with the newest failure first. It runs against this service's
        /// context when the caller enumerates it, so callers can add paging or filters that run in
        /// the database.
        /// </summary>
        public IQueryable<HandlerEvent> FailedHandlerEvents
        {
            get
            {
                return _eventsPersistenceContext.HandlerEvents
                    .Where(he => he.Exception != null)
                    .OrderByDescending(he => he.CreationDate);
            }
        }
    }

    /// <summary>
    /// Row shape for DomainEventStats. Property names match the query's column aliases, and
    /// count(*) returns a PostgreSQL bigint, which is why Count is long.
    /// </summary>
    public class DomainEventStats
    {
        public string DomainEventType { get; set; }
        public long Count { get; set; }
    }

    /// <summary>
    /// Row shape for HandlerStats that matches its column aliases; the counts are long because
    /// count returns bigint.
    /// </summary>
    public class HandlerStats
    {
        public string HandlerType { get; set; }
        public long EventCount { get; set; }
        public long ExceptionCount { get; set; }
        public TimeSpan AvgHandlingDuration { get; set; }
        public TimeSpan MaxHandlingDuration { get; set; }
        public TimeSpan MinHandlingDuration { get; set; }
        public TimeSpan TotalHandlingDuration { get; set; }
    }
}
