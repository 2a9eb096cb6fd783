/*
 * Orders application activity summaries by the application's friendly name, in the direction given
 * by the asc flag passed to AOrder.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters {
    public class NameOrder : AOrder<UnifiedApplicationActivitySummary, string> {
        public NameOrder(bool asc) : base(asc) { }

        public override Expression<Func<UnifiedApplicationActivitySummary, string>> OrderFunc => x => x.Application.FriendlyName;
    }
}
