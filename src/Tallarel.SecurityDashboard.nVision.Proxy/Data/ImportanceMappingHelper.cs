/*
 * Maps each event importance to the lowercase string stored on events, as used by the alerts
 * query.
 */
using System.Collections.Generic;
using Tallarel.SecurityDashboard.Shared.Network;

namespace Tallarel.SecurityDashboard.nVision.Proxy.Data;

internal static class ImportanceMappingHelper
{
    public static Dictionary<EventImportance, string> EventImportanceMapping = new()
    {
        { EventImportance.Critical, "critical" },
        { EventImportance.Important, "important" },
        { EventImportance.Normal, "normal" },
        { EventImportance.Low, "low" }
    };
}
