/*
 * Provides the sort for applications-in-group rows, always by the application's friendly name; the
 * Name setting only chooses the direction.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.ActivityExceptions.Ordering
{
    public class UnifiedApplicationInUserGroupOrdering
    {
        public IOrder<UnifiedApplicationInUserGroup> AsOrder()
        {
            if (Name != OrderDirection.None)
            {
                return new UnifiedApplicationNameOrder(Name == OrderDirection.Asc);
            }

            // None also sorts ascending, because the order's constructor defaults to true.
            return new UnifiedApplicationNameOrder();

        }

        [Required]
        public OrderDirection Name { get; set; }
    }

    /// <summary>
    /// This class is internal to the assembly, so callers reach it only through AsOrder as an
    /// IOrder.
    /// </summary>
    class UnifiedApplicationNameOrder : AOrder<UnifiedApplicationInUserGroup, string>
    {
        public UnifiedApplicationNameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<System.Func<UnifiedApplicationInUserGroup, string>> OrderFunc
        {
            get { return app => app.Application.FriendlyName; }
        }
    }
}
