/*
 * Orders UnifiedApplication rows by friendly name, the only sort that ApplicationOrdering offers.
 */
using System;
using Tallarel.BusinessView.DomainModel;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.BusinessView.UnifiedApplications.Ordering
{
    public class FriendlyNameOrder : AOrder<UnifiedApplication, string>
    {
        /// <summary>
        /// asc defaults to true, which is the fallback that AsOrder relies on.
        /// </summary>
        public FriendlyNameOrder(bool asc = true)
            : base(asc)
        {
        }

        public override System.Linq.Expressions.Expression<System.Func<UnifiedApplication, string>> OrderFunc
        {
            get { return user => user.FriendlyName; }
        }
    }

    public class ApplicationOrdering : IOrdering<UnifiedApplication>
    {
        public OrderDirection FriendlyName { get; set; }

        /// <summary>
        /// A None direction still sorts, falling back to ascending friendly name, so the result
        /// always has an order.
        /// </summary>
        public IOrder<UnifiedApplication> AsOrder()
        {
            if (FriendlyName != OrderDirection.None)
            {
                return new FriendlyNameOrder(FriendlyName == OrderDirection.Asc);
            }
            return new FriendlyNameOrder();
        }
    }
}
