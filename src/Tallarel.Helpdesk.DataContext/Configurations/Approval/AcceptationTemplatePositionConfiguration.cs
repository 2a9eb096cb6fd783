/*
 * Maps approval template positions for Entity Framework, keyed by template and position order,
 * each with an optional user.
 */
using Tallarel.Helpdesk.DomainModel.Approvals;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.Approval;

public class AcceptationTemplatePositionConfiguration
	: EntityTypeConfiguration<ApprovalTemplatePosition>
{
	public AcceptationTemplatePositionConfiguration()
	{
		// The composite key lets a template hold at most one position per Order value.
		_ = HasKey(a => new { a.ApprovalTemplateId, a.Order });

		// No cascade, so deleting a referenced user does not delete positions.
		HasOptional(a => a.User)
			.WithMany()
			.WillCascadeOnDelete(false);
	}
}
