/*
 * Five cleanup entry points. ActivityCleaner hands each to the matching strategy, then times and
 * logs it.
 */
using System;

namespace Tallarel.BusinessView.ActivityRetention
{
    public interface IActivityCleaner
    {
        void CleanupAll();
        void CleanupBeforeImport(DateTime startDate, int days);
        void CleanupUser(int userId);
        void RetentionCleanup(DateTime olderThan);
        void CleanupTechnicalData(DateTime olderThan);
    }
}
