using Tallarel.Helpdesk.DomainModel.Approvals;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Approval;

/// <summary>
/// A ticket's approval path position, keyed by its own Id (the ApprovalPathPositionId migration)
/// so that its Order can change; one per ticket and order, with its row version read from xmin.
/// </summary>
public class TicketApprovalPositionConfiguration
	: EntityTypeConfiguration<TicketApprovalPathPosition>
{
	public TicketApprovalPositionConfiguration()
	{
		HasKey(a => a.Id);

		HasOptional(a => a.User)
			.WithMany()
			.WillCascadeOnDelete(false);

		Property(p => p.RowVersion)
			.HasColumnName("xmin")
			.HasColumnType("text")
			.IsConcurrencyToken()
			.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
	}
}
