/*
 * Holds a user's activity timeline: unified applications by key and, for each unit start, a
 * container of per-key activity values.
 */
using Tallarel.BusinessView.DomainModel.Activity;
using Tallarel.BusinessView.DomainModel.Applications;
using Tallarel.BusinessView.DomainModel.Users;
using System;
using System.Collections.Generic;

namespace Tallarel.BusinessView.DomainModel.Activity
{
    public class UserUnifiedActivityTimeLine
    {
        /// <summary>
        /// Getter-only and created empty, so callers fill it in place.
        /// </summary>
        public Dictionary<ApplicationDictionaryKey, UnifiedApplication> Applications { get; } = new Dictionary<ApplicationDictionaryKey, UnifiedApplication>();
        /// <summary>
        /// Each key represents start of unit of activity
        /// </summary>
        public Dictionary<DateTime, UnitOfTimeApplicationActivityContainer> ActivityTimeLine { get; } = new Dictionary<DateTime, UnitOfTimeApplicationActivityContainer>();
    }
}
