/*
 * Maps the users who have not read a message event through a many-to-many join with no inverse
 * collection.
 */
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.RoomEvents;

internal class MessageEventConfiguration
	: EntityTypeConfiguration<MessageEvent>
{
	public MessageEventConfiguration()
	{
		_ = HasMany(e => e.NotReadByUser)
			.WithMany();
	}
}
