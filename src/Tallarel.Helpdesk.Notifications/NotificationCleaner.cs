/*
 * Deletes old notifications directly in the database with one raw SQL DELETE rather than through
 * loaded entities, then logs how many rows it removed.
 */
using System;
using System.Collections.Generic;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Npgsql;

namespace Tallarel.Helpdesk.Notifications
{
    /// <summary>
    /// Deletes the notifications older than the configured number of days, read or not; run by
    /// the notification cleaner job.
    /// </summary>
    public class NotificationCleaner
    {
        private readonly INotificationConfig _config;
        private readonly IRawSqlContext _rawSqlContext;
        private readonly ILogger _logger;

        public NotificationCleaner(INotificationConfig config, IRawSqlContext rawSqlContext, ILoggerFactory loggerFactory)
        {
            _config = config;
            _rawSqlContext = rawSqlContext;
            _logger = loggerFactory.Get();
        }

        public void RemoveOldNotifications()
        {
            // The cutoff is the current UTC time minus the configured days, and only rows created
            // strictly before it go. For example, 30 at noon UTC removes rows older than noon
            // thirty days earlier. A zero interval cuts at now.
            var olderThan = DateTime.UtcNow.AddDays(-_config.OldNotificationDailyInterval);
            // The raw command timeout is set first, ahead of a DELETE that may touch many rows.
            _rawSqlContext.SetRawCommandTimeout();
            var removed = _rawSqlContext.ExecuteSqlCommand(
                @"DELETE FROM helpdesk.""Notifications"" WHERE ""CreationDate"" < @olderThan",
                new List<NpgsqlParameter> { new NpgsqlParameter("olderThan", olderThan) });
            // The u format prints the cutoff in the sortable universal date-time pattern.
            _logger.Info($"Removed {removed} notifications created before {olderThan:u}");
        }
    }
}
