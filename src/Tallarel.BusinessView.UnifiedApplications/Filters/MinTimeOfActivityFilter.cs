/*
 * Keeps group application rows whose time of use is at least a minimum.
 */
using System;
using System.Linq.Expressions;
using Tallarel.BusinessView.UnifiedApplications.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Filters
{
    public class MinTimeOfActivityFilter : IFilter<UnifiedApplicationsForGroup>
    {
        private readonly int _minTimeOfActivity;

        public MinTimeOfActivityFilter(int minTimeOfActivity)
        {
            _minTimeOfActivity = minTimeOfActivity;
        }

        /// <summary>
        /// The bound is inclusive, so a minimum of 60 keeps a row with exactly 60. Under lifted
        /// comparison a null TimeOfUse compares as false, so that row is dropped.
        /// </summary>
        public Expression<Func<UnifiedApplicationsForGroup, bool>> Filter =>
            x => x.TimeOfUse >= _minTimeOfActivity;
    }
}
