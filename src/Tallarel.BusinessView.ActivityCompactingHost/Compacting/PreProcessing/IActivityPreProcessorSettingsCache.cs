/*
 * Contract for the shared cache that the preprocessor reads and the manager fills; each Needs flag
 * guards whether its data may be reloaded.
 */
using System.Collections.Generic;
using Tallarel.BusinessView.Settings;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting.PreProcessing
{
    public interface IActivityPreProcessorSettingsCache
    {
        IDataRetentionSettings DataRetentionSettings { get; set; }

        HashSet<int> DeletedUsersIds { get; set; }

        Dictionary<int, int> MergedUsersIdsMapping { get; set; }

        bool NeedsSettingsRefresh { get; set; }

        bool NeedsUsersDataRefresh { get; set; }
    }
}
