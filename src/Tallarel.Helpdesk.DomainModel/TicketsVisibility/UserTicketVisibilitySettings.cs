/*
 * Extends the general ticket visibility settings with the User they belong to.
 */
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DomainModel.TicketsVisibility
{
    public class UserTicketVisibilitySettings : TicketVisibilitySettings
    {
        public virtual User User { get; set; }
    }
}
