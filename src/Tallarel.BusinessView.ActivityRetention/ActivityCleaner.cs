/*
 * Runs activity cleanups by handing each request to the strategy whose CleanupType matches it, and
 * times and logs each run. The four activity cleanups call the lock manager's WaitOne before the
 * strategy and Release in a finally block, so the lock is given back whether the strategy returns
 * or throws. Technical data is cleaned without the lock. Each method builds the CleanupParameter
 * its strategy checks, then logs the returned row count and the elapsed seconds.
 */
using System;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using Tallarel.BusinessView.ActivityRetention.CleanupEngine;
using Tallarel.BusinessView.Utils;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.BusinessView.ActivityRetention
{
    public class ActivityCleaner : IActivityCleaner
    {
        private readonly IActivityAccessLockManager _activityAccessLockManager;
        private readonly ICleanupStrategy _cleanupAll;
        private readonly ICleanupStrategy _cleanupByDate;
        private readonly ICleanupStrategy _cleanupByUser;
        private readonly ICleanupStrategy _cleanupRetention;
        private readonly ICleanupStrategy _cleanupTechnicalData;
        private readonly ILogger _logger;

        /// <summary>
        /// Needs one strategy for each of the five types. ToDictionary throws ArgumentException if
        /// two strategies report the same type, and each indexer lookup throws KeyNotFoundException
        /// if a type is missing, so construction fails instead of leaving a field null.
        /// </summary>
        public ActivityCleaner(ICleanupStrategy[] cleanupStrategies, ILoggerFactory loggerFactory,
            IActivityAccessLockManager activityAccessLockManager)
        {
            var strategyDict = cleanupStrategies.ToDictionary(cs => cs.CleanupType, cs => cs);

            _cleanupByDate = strategyDict[CleanupType.ByDate];
            _cleanupByUser = strategyDict[CleanupType.ByUser];
            _cleanupRetention = strategyDict[CleanupType.Retention];
            _cleanupAll = strategyDict[CleanupType.All];
            _cleanupTechnicalData = strategyDict[CleanupType.Technical];
            _activityAccessLockManager = activityAccessLockManager;

            _logger = loggerFactory.Get();
        }

        public void CleanupAll()
        {
            // Stays -1 when the strategy throws, so the log line in the finally block shows -1
            // instead of a count.
            var rows = -1;
            var sw = new Stopwatch();
            _logger.Info("Activity Cleaner (All)");
            sw.Start();

            try
            {
                _activityAccessLockManager.WaitOne();
                rows = _cleanupAll.Cleanup(new CleanupParameter());
            }
            finally
            {
                _activityAccessLockManager.Release();
                sw.Stop();
                // ElapsedMilliseconds / 1000 is integer division, so the time is cut down to whole
                // seconds: 2999 ms is logged as 2 s.
                _logger.Info(
                    $"Activity Cleaner (All) | Affected rows: {rows}, completed in time {sw.ElapsedMilliseconds / 1000} s");
            }
        }

        public void CleanupBeforeImport(DateTime startDate, int days)
        {
            var rows = -1;
            var sw = new Stopwatch();
            _logger.Info($"Activity Cleaner (BeforeImport), startDate:{startDate}, days:{days}");
            sw.Start();

            try
            {
                _activityAccessLockManager.WaitOne();
                // The ByDate strategy requires both the start date and the day count that this
                // constructor sets.
                rows = _cleanupByDate.Cleanup(new CleanupParameter(startDate, days));
            }
            finally
            {
                _activityAccessLockManager.Release();
                sw.Stop();
                _logger.Info(
                    $"Activity Cleaner (BeforeImport) | Affected rows: {rows}, completed in time {sw.ElapsedMilliseconds / 1000} s");
            }
        }

        public void CleanupUser(int userId)
        {
            var rows = -1;
            var sw = new Stopwatch();
            _logger.Info("Activity Cleaner (User)");
            sw.Start();

            try
            {
                _activityAccessLockManager.WaitOne();
                // If the ByUser strategy cannot find the id, its check fails while the lock is
                // held, and the finally block still releases the lock.
                rows = _cleanupByUser.Cleanup(new CleanupParameter(userId));
            }
            finally
            {
                _activityAccessLockManager.Release();
                sw.Stop();
                _logger.Info(
                    $"Activity Cleaner (User) | Affected rows: {rows}, completed in time {sw.ElapsedMilliseconds / 1000} s");
            }
        }

        public void RetentionCleanup(DateTime olderThan)
        {
            var rows = -1;
            var sw = new Stopwatch();
            _logger.Info("Activity Cleaner (Retention)");
            sw.Start();

            try
            {
                _activityAccessLockManager.WaitOne();
                // olderThan becomes the parameter's StartDate with type Retention, which is the
                // only type the Retention strategy accepts.
                rows = _cleanupRetention.Cleanup(new CleanupParameter(olderThan));
            }
            finally
            {
                _activityAccessLockManager.Release();
                sw.Stop();
                _logger.Info(
                    $"Activity Cleaner (Retention) | Affected rows: {rows}, completed in time {sw.ElapsedMilliseconds / 1000} s");
            }
        }

        /// <summary>
        /// There is no try/finally here, so if the strategy throws, no completion line is logged.
        /// The type is set to Technical explicitly because the date-only constructor defaults to
        /// Retention.
        /// </summary>
        public void CleanupTechnicalData(DateTime olderThan)
        {
            var rows = -1;
            var sw = new Stopwatch();
            _logger.Info("TechnicalData Cleaner");
            sw.Start();

            // no need for lock
            rows = _cleanupTechnicalData.Cleanup(
                new CleanupParameter(olderThan, CleanupType.Technical));

            sw.Stop();
            _logger.Info(
                $"TechnicalData Cleaner | Affected rows: {rows}, completed in time {sw.ElapsedMilliseconds / 1000} s");
        }
    }
}
