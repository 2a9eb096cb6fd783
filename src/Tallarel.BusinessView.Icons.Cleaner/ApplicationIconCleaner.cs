/*
 * Runs a database cleanup of application icons while holding an activity access lock, then logs
 * the count the database function returns. The lock is taken before the query and released in a
 * finally block.
 */
using Tallarel.BusinessView.DataContext;
using Tallarel.nVision.Web.DomainCore.Logging;
using System;
using System.Linq;
using Tallarel.BusinessView.Utils;

namespace Tallarel.BusinessView.Icons.Cleaner
{
    public class ApplicationIconCleaner : IApplicationIconCleaner
    {
        private readonly IActivityAccessLockManager _activityAccessLockManager;
        private readonly RdbmsDataContext _businessViewContext;
        private readonly ILogger _logger;
        /// <summary>
        /// Calls the database function as a scalar query; its single integer result is logged as
        /// the number of deleted icons.
        /// </summary>
        private readonly string CleanUpIcons = "SELECT businessview.CleanUpApplicationIcons()";


        public ApplicationIconCleaner(RdbmsDataContext businessViewContext, ILoggerFactory loggerFactory , IActivityAccessLockManager activityAccessLockManager)
        {
            _businessViewContext = businessViewContext;
            _logger = loggerFactory.Get();
            _activityAccessLockManager = activityAccessLockManager;
        }

        public void Clean()
        {
            try
            {
                _logger.Info("Clean");
                _activityAccessLockManager.WaitOne();
                _logger.Info("Clean WaitOne");
                // Sets 300 seconds (5 × 60) on the injected context, and the setting stays after
                // Clean returns.
                _businessViewContext.Database.CommandTimeout = (int)TimeSpan.FromMinutes(5).TotalSeconds;
                // FirstOrDefault yields 0 if the function returns no row.
                var deletedIcons =  _businessViewContext.Database
                    .SqlQuery<int>(CleanUpIcons)
                    .FirstOrDefault();

                _logger.Info(String.Format("Icon Cleaner: deleted icons: {0}", deletedIcons));

            }
            finally
            {
                // Runs whether or not the query threw.
                _activityAccessLockManager.Release();
            }
        }
    }
}
