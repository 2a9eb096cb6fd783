/*
 * Orders daily usage groups by the application's friendly name, in the direction set by the asc
 * flag handed to AOrder.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.Group {
    public class NameOrder : AOrder<UnifiedApplicationUsageGroupDaily, string> {
        public NameOrder(bool asc) : base(asc) { }

        public override Expression<Func<UnifiedApplicationUsageGroupDaily, string>> OrderFunc => x => x.Application.FriendlyName;
    }
}
