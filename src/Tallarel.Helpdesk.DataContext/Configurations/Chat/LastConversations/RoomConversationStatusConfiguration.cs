/*
 * Maps room conversation statuses with a required room and a member set stored in a many-to-many
 * join, with no inverse navigation.
 */
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.LastConversations;

public class RoomConversationStatusConfiguration
	: EntityTypeConfiguration<RoomConversationStatus>
{
	public RoomConversationStatusConfiguration()
	{
		_ = HasRequired(x => x.Room);

		_ = HasMany(x => x.Members)
			.WithMany();
	}
}
