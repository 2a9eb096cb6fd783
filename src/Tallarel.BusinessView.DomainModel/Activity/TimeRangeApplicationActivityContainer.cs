/*
 * Holds, for one span from From to To, the unified applications seen and an int activity value for
 * each, both keyed by ApplicationDictionaryKey.
 */
using Tallarel.BusinessView.DomainModel.Applications;
using System;
using System.Collections.Generic;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    public class TimeRangeApplicationActivityContainer
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public Dictionary<ApplicationDictionaryKey, UnifiedApplication> ApplicationsCache { get; set; }
        public Dictionary<ApplicationDictionaryKey, int> ApplicationsActivity { get; set; }
    }
}
