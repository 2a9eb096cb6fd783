/*
 * Maps room events to their room through the Room_Id column, indexes them by room and date, and
 * sets delete rules for the optional links.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat;

public class RoomEventConfiguration
	: EntityTypeConfiguration<RoomEvent>
{
	public RoomEventConfiguration()
	{
		HasKey(e => e.Id);

		Property(r => r.RoomId)
			.HasColumnName("Room_Id");

		// Pairs with Room.Events, so one relationship backs both navigations.
		_ = HasRequired(e => e.Room)
			.WithMany(e => e.Events)
			.HasForeignKey(x => x.RoomId);

		_ = HasIndex(e => new { e.RoomId, e.CreationDate })
			.HasName("IDX_MessageEvent_Room_CreationDate");

		// Deleting a ticket or a sender cascades to their events; deleting the ResolvedBy user
		// does not.
		HasOptional(e => e.Ticket)
			.WithMany()
			.WillCascadeOnDelete();

		HasOptional(e => e.Sender)
			.WithMany()
			.WillCascadeOnDelete();

		HasOptional(e => e.ResolvedBy)
			.WithMany()
			.WillCascadeOnDelete(false);
	}
}
