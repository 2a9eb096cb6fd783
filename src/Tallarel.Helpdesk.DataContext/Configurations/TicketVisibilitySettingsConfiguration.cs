/*
 * Keys visibility settings by Id and ties each condition to one settings record.
 * UserTicketVisibilitySettings gets an empty configuration, so conventions alone map it.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.TicketsVisibility;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class TicketVisibilitySettingsConfiguration : EntityTypeConfiguration<TicketVisibilitySettings>
    {
        public TicketVisibilitySettingsConfiguration()
        {
            HasKey(t => t.Id);
            // Conditions have no navigation back, yet WithRequired makes their foreign key
            // non-nullable, so a condition cannot exist without its settings.
            HasMany(t => t.Conditions).WithRequired();
        }
    }
    public class UserTicketVisibilitySettingsConfiguration : EntityTypeConfiguration<UserTicketVisibilitySettings>
    {
        public UserTicketVisibilitySettingsConfiguration()
        {
        }
    }
}
