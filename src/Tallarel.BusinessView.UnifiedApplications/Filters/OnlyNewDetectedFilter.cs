/*
 * Keeps group application rows by whether their first detection falls in a date range, with both
 * ends inclusive.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class OnlyNewDetectedFilter : IFilter<UnifiedApplicationsForGroup>
    {
        private readonly DateTime _from;
        private readonly bool _onlyNewDetected;
        private readonly DateTime _to;

        public OnlyNewDetectedFilter(bool onlyNewDetected, DateTime from, DateTime to)
        {
            _onlyNewDetected = onlyNewDetected;
            _from = from;
            _to = to;
        }

        /// <summary>
        /// True keeps rows detected within the range and false keeps the rest. A null
        /// FirstTimeDetection makes the inner test false, so such rows count as outside the range
        /// and are kept by the false branch. The cast on the second lambda gives the conditional
        /// expression a type.
        /// </summary>
        public Expression<Func<UnifiedApplicationsForGroup, bool>> Filter => _onlyNewDetected
            ? x => x.FirstTimeDetection >= _from && x.FirstTimeDetection <= _to
            : (Expression<Func<UnifiedApplicationsForGroup, bool>>) (x =>
                !(x.FirstTimeDetection >= _from && x.FirstTimeDetection <= _to));
    }
}
