/*
 * Maps conversation status rows with an Id key, a required user link and a last event date.
 */
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.LastConversations;

public class ConversationStatusConfiguration
	: System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<ConversationStatus>
{
	public ConversationStatusConfiguration()
	{
		HasKey(x => x.Id);

		_ = HasRequired(x => x.User);

		// A status row cannot be saved without LastEventDate; the column is not nullable.
		_ = Property(x => x.LastEventDate)
			.IsRequired();
	}
}
