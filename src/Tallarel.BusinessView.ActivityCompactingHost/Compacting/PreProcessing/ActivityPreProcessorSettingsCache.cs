/*
 * Holds the preprocessor's state that is shared across scopes. Both Needs flags start true, so the
 * first refresh loads settings and user data.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.Settings;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing
{
    internal class ActivityPreProcessorSettingsCache : IActivityPreProcessorSettingsCache
    {
        public bool NeedsSettingsRefresh { get; set; } = true;
        public IDataRetentionSettings DataRetentionSettings { get; set; }

        public bool NeedsUsersDataRefresh { get; set; } = true;
        public HashSet<int> DeletedUsersIds { get; set; }
        public Dictionary<int, int> MergedUsersIdsMapping { get; set; }
    }
}
