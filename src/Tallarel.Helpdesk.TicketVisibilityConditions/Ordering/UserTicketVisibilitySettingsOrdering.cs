using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.Ordering
{
    public class UserTicketVisibilitySettingsOrdering : IOrdering<UserTicketVisibilitySettings>
    {
        public OrderDirection FullName { get; set; }

        /// <summary>
        /// Only one sort key exists; any direction other than Asc gives descending order.
        /// </summary>
        public IOrder<UserTicketVisibilitySettings> AsOrder()
        {
            // None falls through to the default, so the list is always ordered by full name
            // ascending.
            if (FullName != OrderDirection.None)
                return new UserTicketVisibilitySettingsUserNameOrder(FullName == OrderDirection.Asc);
            return new UserTicketVisibilitySettingsUserNameOrder();
        }
    }
}
