/*
 * Maps chat rooms with an Id key, a required manager, a many-to-many member set and the room's
 * events collection.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat;

public class RoomConfiguration
	: EntityTypeConfiguration<Room>
{
	public RoomConfiguration()
	{
		HasKey(r => r.Id);

		_ = HasRequired(r => r.Manager);

		_ = HasMany(r => r.Members)
			.WithMany();

		// RoomEventConfiguration pairs this collection with RoomEvent.Room through RoomId.
		_ = HasMany(r => r.Events);
	}
}
