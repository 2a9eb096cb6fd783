/*
 * Gives manager-changed events a required new manager user, with no collection of such events on
 * the user.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.RoomEvents;

internal class ManagerChangedEventConfiguration
	: EntityTypeConfiguration<ManagerChangedEvent>
{
	public ManagerChangedEventConfiguration()
	{
		_ = HasRequired(e => e.NewManager)
			.WithMany();
	}
}
