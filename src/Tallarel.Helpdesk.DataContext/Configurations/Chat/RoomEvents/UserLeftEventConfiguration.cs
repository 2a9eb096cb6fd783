/*
 * Requires each user-left event to reference the departing user; users get no back-collection of
 * these events.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.RoomEvents;

internal class UserLeftEventConfiguration
	: EntityTypeConfiguration<UserLeftEvent>
{
	public UserLeftEventConfiguration()
	{
		_ = HasRequired(e => e.UserLeft)
			.WithMany();
	}
}
