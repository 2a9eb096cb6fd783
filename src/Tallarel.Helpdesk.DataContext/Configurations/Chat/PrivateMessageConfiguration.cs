/*
 * Maps private messages between two required users, sets their foreign key column names, and
 * indexes messages by user and date.
 */
using Tallarel.Helpdesk.DomainModel.Chat;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat;

public class PrivateMessageConfiguration
	: System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<PrivateMessage>
{
	public PrivateMessageConfiguration()
	{
		HasKey(x => x.Id);

		// Stores SenderId in the Sender_Id column, which the Sender relation below uses as its
		// foreign key.
		Property(r => r.SenderId)
			.HasColumnName("Sender_Id");

		_ = HasRequired(x => x.Sender)
			.WithMany()
			.HasForeignKey(x => x.SenderId);

		Property(r => r.ReceiverId)
			.HasColumnName("Receiver_Id");

		_ = HasRequired(x => x.Receiver)
			.WithMany()
			.HasForeignKey(x => x.ReceiverId);

		// MessageType is not persisted.
		_ = Ignore(x => x.MessageType);

		// The sender comes first in this index, so it serves lookups by sender that filter or sort
		// on creation date.
		_ = HasIndex(e => new { e.SenderId, e.CreationDate })
			.HasName("IDX_PrivateMessage_Sender_CreationDate");

		_ = HasIndex(e => new { e.ReceiverId, e.CreationDate })
			.HasName("IDX_PrivateMessage_Receiver_CreationDate");
	}
}
