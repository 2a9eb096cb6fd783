/*
 * Fixes the time window at one day, so activity is sliced by day.
 */
using System;
using Tallarel.nVision.Web.DomainCore.Service;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    class DayWindowTimeConfig : ITimeWindowsConfig
    {
        public TimeSpan BVTimeWindows_Default => TimeSpan.FromDays(1);
    }
}
