/*
 * Orders settings rows by their user's full name, read through the User navigation property. The
 * order is ascending unless false is passed to the constructor.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.Ordering
{
    public class UserTicketVisibilitySettingsUserNameOrder : AOrder<UserTicketVisibilitySettings, string>
    {
        public UserTicketVisibilitySettingsUserNameOrder(bool asc = true) : base(asc)
        {
        }

        public override Expression<Func<UserTicketVisibilitySettings, string>> OrderFunc =>
            group => group.User.FullName;
    }
}
