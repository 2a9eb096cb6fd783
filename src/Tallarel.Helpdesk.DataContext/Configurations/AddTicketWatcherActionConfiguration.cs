/*
 * Maps an add-watcher ticket action's Watchers to users as many-to-many, with no navigation back
 * from the user side.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.DataContext.Configurations
{
    public class AddTicketWatcherActionConfiguration : EntityTypeConfiguration<AddTicketWatcherAction>
    {
        public AddTicketWatcherActionConfiguration()
        {
            HasMany(ar => ar.Watchers).WithMany();
        }
    }
}
