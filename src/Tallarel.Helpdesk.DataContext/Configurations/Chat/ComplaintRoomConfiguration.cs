/*
 * Configures complaint rooms so each one requires a complainant user, with no back-collection on
 * the user side.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Chat;

public class ComplaintRoomConfiguration
	: EntityTypeConfiguration<ComplaintRoom>
{
	public ComplaintRoomConfiguration()
	{
		_ = HasRequired(e => e.Complainant)
			.WithMany();
	}
}
