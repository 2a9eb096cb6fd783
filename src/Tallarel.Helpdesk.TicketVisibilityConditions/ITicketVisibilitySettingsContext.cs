/*
 * Exposes the Entity Framework sets for default settings, per-user settings and visibility
 * conditions, so repositories can query all three through one context.
 */
using System.Data.Entity;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.TicketVisibilityConditions
{
    public interface ITicketVisibilitySettingsContext
    {
        DbSet<DefaultTicketVisibilitySettings> DefaultTicketVisibilitySettings { get; }
        DbSet<TicketVisibilityCondition> TicketVisibilityConditions { get; }
        DbSet<UserTicketVisibilitySettings> UserTicketVisibilitySettings { get; }

    }
}
