using System;
using System.Linq;

namespace Tallarel.nVision.Web.DomainCore.Helpers
{
    /// <summary>
    /// Merges a new piece of activity into a compacted activity unit of one time window.
    /// </summary>
    public static class ApplicationComponentCompactingHelper
    {
        private const char TitleSeparator = '|';

        /// <summary>
        /// Adds the (possibly negative) duration; a unit never holds less than nothing or more than
        /// its whole window.
        /// </summary>
        public static TimeSpan AppendDuration(TimeSpan duration, TimeSpan addedDuration, TimeSpan timeWindow)
        {
            var sum = duration + addedDuration;
            if (sum < TimeSpan.Zero)
            {
                return TimeSpan.Zero;
            }

            return sum > timeWindow ? timeWindow : sum;
        }

        /// <summary>
        /// Joins two "Main title|Other title" lists: the unit's titles first, then the new ones it
        /// does not hold yet.
        /// </summary>
        public static string CompactTitles(string titles, string addedTitles)
        {
            var all = (titles ?? string.Empty).Split(TitleSeparator)
                .Concat((addedTitles ?? string.Empty).Split(TitleSeparator))
                .Where(title => title.Length > 0)
                .Distinct();
            return string.Join(TitleSeparator.ToString(), all);
        }
    }
}
