/*
 * Adds no explicit rules, so these settings are mapped by Entity Framework's default conventions
 * alone.
 */
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class DefaultTicketVisibilitySettingsConfiguration : EntityTypeConfiguration<DefaultTicketVisibilitySettings>
    {
        public DefaultTicketVisibilitySettingsConfiguration()
        {
        }
    }
}
