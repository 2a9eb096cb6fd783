/*
 * Imports activity for a range of days. It first asks the cleaner to clear the range, then calls
 * the single-day importer once per calendar day, walking backward from the end date to the start
 * date.
 */
using System;

using Tallarel.BusinessView.ActivityRetention;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.BusinessView.ActivitiesImporter
{
    public class ActivitiesImporter : IActivitiesImporter
    {
        private readonly IActivityCleaner _activityCleaner;
        private readonly ILogger _logger;
        private readonly ISingleDayImporter _singleDayImporter;

        public ActivitiesImporter(ISingleDayImporter singleDayImporter, IActivityCleaner activityCleaner,
            ILoggerFactory loggerFactory)
        {
            _singleDayImporter = singleDayImporter;
            _activityCleaner = activityCleaner;
            _logger = loggerFactory.Get();
        }

        public void FromNVision(DateTime fromDate, int? days = null)
        {
            // With days = 3 the end is fromDate plus three days, so four days are imported, newest
            // first. With no count the range runs up to the current UTC time.
            var toDate = days != null ? fromDate.AddDays((double)days) : DateTime.UtcNow;

            _activityCleaner.CleanupBeforeImport(fromDate, days ?? 0);
            _logger.Info($"Starting [SingleImportDay] from {fromDate} to {toDate}");

            // Only the date part is passed on, so the loop compares date parts too and fromDate's
            // time of day cannot drop the first day.
            for (var date = toDate; date.Date >= fromDate.Date; date = date.AddDays(-1))
                _singleDayImporter.Import(date.Date);

            _logger.Info($"[SingleImportDay] done.");
        }
    }
}
