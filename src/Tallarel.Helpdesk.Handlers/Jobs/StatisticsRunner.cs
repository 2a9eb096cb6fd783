/*
 * Gathers helpdesk database statistics on each cron run and passes them to the statistics
 * repository in a single call. Execute creates a fresh StatisticsData, and the four Calculate
 * methods fill it in turn: per-table row counts, distinct ticket requesters, ticket counts by
 * status and flag, and ticket event counts by type and comment visibility. Every Calculate method
 * writes into the shared _statisticsData property, so each one depends on Execute having set that
 * property first. Start, end and elapsed seconds are logged at debug level.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DomainModel.Statistics;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.HelpDesk.Statistics;
using Tallarel.Helpdesk.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.Handlers.Jobs
{
    public class StatisticsRunner : ICronExecutable
    {
        /// <summary>
        /// Row shape for the raw pg_class query. SqlQuery maps the relname and reltuples columns
        /// onto these properties, and reltuples is PostgreSQL's row estimate, stored as a real,
        /// hence a float.
        /// </summary>
        private class TableRecCount
        {
            public string Relname { get; set; }
            public float Reltuples { get; set; }
        }

        private readonly RdbmsDataContext _dbContext;
        private readonly ILogger _logger;
        private readonly IStatisticsRepository _statisticsRepository;
        private readonly ITicketContext _ticketContext;

        public StatisticsRunner(
            ILoggerFactory loggerFactory,
            IStatisticsRepository statisticsRepository,
            ITicketContext ticketContext,
            RdbmsDataContext dbContext)
        {
            _statisticsRepository = statisticsRepository;
            _logger = loggerFactory.Get("Statistics");
            _ticketContext = ticketContext;
            _dbContext = dbContext;
        }

        /// <summary>
        /// Replaced at the start of each Execute, so values from an earlier run never carry over;
        /// the Calculate methods assume it is not null.
        /// </summary>
        private StatisticsData _statisticsData { get; set; }

        public void Execute()
        {
            _logger.Debug(GetType().Name + " START");
            DateTime startTime = DateTime.UtcNow;
            _statisticsData = new StatisticsData();
            CalculateCount();
            CalculateUsers();
            CalculateTickets();
            CalculateTicketEvents();
            _statisticsRepository.SetStatisticsData(_statisticsData);
            _logger.Debug(string.Format("{0} END (elapsed time: {1}s)", GetType().Name,
                (DateTime.UtcNow - startTime).TotalSeconds));
        }


        /// <summary>
        /// Reads PostgreSQL's estimated row counts for the tables of the helpdesk schema, uses the
        /// estimate directly for large tables, and runs an exact COUNT(*) for small ones.
        /// </summary>
        private void CalculateCount()
        {
            List<TableRecCount> resultList =
                _dbContext.Database.SqlQuery<TableRecCount>(
                    @"
                SELECT relname, reltuples FROM pg_class
                WHERE relname IN
                (SELECT table_name FROM information_schema.tables WHERE table_schema = 'helpdesk')
            ").ToList();
            Dictionary<string, int> countTable = new Dictionary<string, int>();
            foreach (TableRecCount elem in resultList)
            {
                // The migration history table is left out of the statistics.
                if ("__MigrationHistory".Equals(elem.Relname))
                {
                    continue;
                }
                // Estimates above 1000 are stored as they are, which avoids a full scan of big
                // tables. For example, 1500.4 rounds to 1500 and is stored directly, while 999.6
                // rounds to 1000, which is not above 1000, so that table is counted exactly.
                if ((int) Math.Round(elem.Reltuples) > 1000)
                {
                    _statisticsData.Db.Count.AddOrSetValue(elem.Relname, (int) Math.Round(elem.Reltuples));
                }
                else
                {
                    // Doubling each double quote keeps the name inside the quoted identifier, and
                    // a null name becomes empty.
                    string quotedName = (elem.Relname ?? string.Empty).Replace("\"", "\"\"");
                    countTable.AddOrSetValue(elem.Relname,
                        _dbContext.Database.SqlQuery<int>("SELECT COUNT(*) FROM helpdesk.\"" + quotedName + "\"").Single());
                }
            }
            // Exact counts are written into the statistics only after all estimates have been
            // handled.
            foreach (KeyValuePair<string, int> item in countTable)
            {
                _statisticsData.Db.Count.AddOrSetValue(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Comments whose IsInternal is null are counted as neither internal nor public.
        /// </summary>
        private void CalculateTicketEvents()
        {
            _statisticsData.Db.TicketEvents.AddOrSetValue("internal_comments",
                _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>()
                    .AsNoTracking()
                    .Count(te => te.IsInternal.HasValue && te.IsInternal.Value));
            _statisticsData.Db.TicketEvents.AddOrSetValue("public_comments",
                _ticketContext.TicketEvents.OfType<TicketCommentAddedEvent>()
                    .AsNoTracking()
                    .Count(te => te.IsInternal.HasValue && !te.IsInternal.Value));

            // Each event type is first seeded with 0, so types with no events still appear; the
            // grouped counts below then set the values for types that do occur.
            foreach (TicketEventType eventType in Enum.GetValues(typeof(TicketEventType)))
            {
                _statisticsData.Db.TicketEvents.AddOrSetValue(eventType.ToString(), 0);
            }
            // The grouping and counting run as one database query, and ToDictionary loads the
            // results before the loop starts.
            foreach (KeyValuePair<TicketEventType, int> grouping in _ticketContext.TicketEvents.AsNoTracking()
                .GroupBy(t => t.Type)
                .Select(grouping => new { grouping.Key, Count = grouping.Count() })
                .ToDictionary(grouping => grouping.Key, grouping => grouping.Count))
            {
                _statisticsData.Db.TicketEvents.AddOrSetValue(grouping.Key.ToString(), grouping.Value);
            }
        }

        /// <summary>
        /// Seeds a zero for each TicketStatus under the key tickets_with_status_ followed by the
        /// enum name. It then sets per-status counts from one grouped query and adds the deleted,
        /// related-device and working-time totals.
        /// </summary>
        private void CalculateTickets()
        {
            foreach (TicketStatus status in Enum.GetValues(typeof(TicketStatus)))
            {
                _statisticsData.Db.Tickets.AddOrSetValue(string.Format("tickets_with_status_{0}", status), 0);
            }

            IQueryable<IGrouping<TicketStatus, DomainModel.Tickets.Ticket>> query =
                _ticketContext.Tickets.AsNoTracking().GroupBy(t => t.Status);
            foreach (KeyValuePair<TicketStatus, int> grouping in query
                .Select(grouping => new { grouping.Key, Count = grouping.Count() })
                .ToDictionary(grouping => grouping.Key, grouping => grouping.Count))
            {
                _statisticsData.Db.Tickets.AddOrSetValue(string.Format("tickets_with_status_{0}", grouping.Key), grouping.Value);
            }

            _statisticsData.Db.Tickets.AddOrSetValue("deleted_tickets",
                _ticketContext.Tickets.AsNoTracking().Count(t => t.Deleted));

            _statisticsData.Db.Tickets.AddOrSetValue("tickets_with_related_device_set",
                _ticketContext.Tickets.AsNoTracking().Count(t => t.RelatedDevice != null));

            // A WorkingTime of 0 counts as not set.
            _statisticsData.Db.Tickets.AddOrSetValue("tickets_with_working_time_set",
                _ticketContext.Tickets.AsNoTracking().Count(t => t.WorkingTime != 0));
        }

        /// <summary>
        /// Counts distinct requester ids across all tickets, deleted ones included; tickets without
        /// a requester are skipped.
        /// </summary>
        private void CalculateUsers()
        {
            _statisticsData.Db.Users.AddOrSetValue("unique_ticket_requesters",
                _ticketContext.Tickets.AsNoTracking()
                    .Where(t => t.Requester != null)
                    .Select(t => t.Requester.Id)
                    .Distinct()
                    .Count());
        }
    }
}
