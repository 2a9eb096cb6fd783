/*
 * Requires each user-added event to reference the added user; users get no back-collection of
 * these events.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.RoomEvents;

internal class UserAddedEventConfiguration
	: EntityTypeConfiguration<UserAddedEvent>
{
	public UserAddedEventConfiguration()
	{
		_ = HasRequired(e => e.UserAdded)
			.WithMany();
	}
}
