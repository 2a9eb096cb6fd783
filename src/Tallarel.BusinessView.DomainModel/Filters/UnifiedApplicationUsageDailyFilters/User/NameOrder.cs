/*
 * Orders usage rows with exception details by the application's friendly name, in the direction
 * chosen by the asc flag passed to AOrder.
 */
using System;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.DomainModel.Filters.UnifiedApplicationUsageDailyFilters.User {
    public class NameOrder : AOrder<UnifiedApplicationUsageWithExceptionsDetails, string> {
        public NameOrder(bool asc) : base(asc) { }

        public override Expression<Func<UnifiedApplicationUsageWithExceptionsDetails, string>> OrderFunc
            => x => x.Application.FriendlyName;
    }
}
