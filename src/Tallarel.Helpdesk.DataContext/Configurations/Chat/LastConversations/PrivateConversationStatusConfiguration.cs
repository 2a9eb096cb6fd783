/*
 * Adds a required interlocutor to the private conversation status mapping, so such a row cannot be
 * saved without one.
 */
using Tallarel.Helpdesk.DomainModel.Chat.LastConversations;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat.LastConversations;

public class PrivateConversationStatusConfiguration
	: EntityTypeConfiguration<PrivateConversationStatus>
{
	public PrivateConversationStatusConfiguration()
	{
		_ = HasRequired(x => x.Interlocutor);
	}
}
