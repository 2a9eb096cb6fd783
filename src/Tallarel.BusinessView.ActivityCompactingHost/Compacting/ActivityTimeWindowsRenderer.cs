/*
 * Splits one compacted activity into per-window copies of type T, using the configured default
 * window. CompactingHelpers returns a map from local window start to the share of the activity
 * inside that window. RenderTimeWindows walks the map in window order, converts each key to UTC
 * and builds one T per distinct UTC start, copying the id, user and title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.BusinessView.DomainModel;
using Tallarel.BusinessView.Domain.Extensions;
using Tallarel.BusinessView.DomainModel.Websites;
using Tallarel.nVision.Web.DomainCore.Service;

namespace Tallarel.BusinessView.ActivityCompactingHost.Compacting
{
    public class ActivityTimeWindowsRenderer<T> where T : IActivityApplication, new()
    {
        private readonly ITimeWindowsConfig _timeWindowsConfig;

        public ActivityTimeWindowsRenderer(ITimeWindowsConfig timeWindowsConfig)
        {
            _timeWindowsConfig = timeWindowsConfig;
        }

        public IEnumerable<T> RenderTimeWindows(T compactApp)
        {
            var defaultTimeWindow = _timeWindowsConfig.BVTimeWindows_Default;
            var timeWindowedActivities = CompactingHelpers.SliceActivityToTimeWindows(compactApp.StartOf, compactApp.Length,
                defaultTimeWindow);
            // For a negative length, the first result is replaced by a slice of the mirrored span
            // in which every piece is negative.
            if (compactApp.Length.TotalSeconds < 0)
            {
                timeWindowedActivities = CompactingHelpers.SliceActivityToTimeWindowsWhenNegativeDuration(compactApp.StartOf, compactApp.Length,
                    defaultTimeWindow);
            }

            var result = new List<T>();
            var dateRelationDict = new Dictionary<DateTime, int>();

            var tw = timeWindowedActivities.Keys.Min();
            // Stepping by the same window used for slicing reaches every key the helper produced,
            // because all keys are whole windows apart.
            while (tw <= timeWindowedActivities.Keys.Max())
            {
                var utcTimeStamp = tw.ToUniversalTime();

                // If two local keys convert to the same UTC instant, their lengths are added to
                // the entry created first.
                if (!dateRelationDict.TryGetValue(utcTimeStamp, out var i))
                {
                    var compactWebsite = new T();
                    compactWebsite.Id = compactApp.Id;
                    compactWebsite.UserId = compactApp.UserId;
                    compactWebsite.StartOf = utcTimeStamp;
                    compactWebsite.Title = compactApp.Title;
                    compactWebsite.Length = timeWindowedActivities[tw];
                    result.Add(compactWebsite);
                    dateRelationDict.Add(utcTimeStamp, result.Count - 1);
                }
                else
                {
                    var compactWebsite = result[i];
                    compactWebsite.Length += timeWindowedActivities[tw];
                }

                tw += _timeWindowsConfig.BVTimeWindows_Default;
            }

            return result;
        }
    }
}
