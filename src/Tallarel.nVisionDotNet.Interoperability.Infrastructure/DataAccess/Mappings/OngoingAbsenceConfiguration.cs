/*
 * Maps OngoingAbsence onto the helpdesk.OngoingAbsences view with renamed columns, links it to its
 * replacement user and hides absences of users without helpdesk access. Its key doubles as the
 * foreign key to the absent user, which UserConfiguration sets up.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class OngoingAbsenceConfiguration : IEntityTypeConfiguration<OngoingAbsence>
{
	public void Configure(EntityTypeBuilder<OngoingAbsence> builder)
	{
		builder.ToView("OngoingAbsences", "helpdesk");

		// Id holds the absent user's id, so each user has at most one ongoing absence row.
		builder.HasKey(oa => oa.Id);

		builder.Property(oa => oa.Id)
			.HasColumnName("AbsentUser_Id");

		builder.Property(oa => oa.AbsenceId)
			.HasColumnName("Absence_Id");

		builder.Property(oa => oa.AbsenceEndDate)
			.HasColumnName("AbsenceEndDate");

		builder.Property(oa => oa.AbsenceStartDate)
			.HasColumnName("AbsenceStartDate");

		builder.Property(oa => oa.ReplacementUserId)
			.HasColumnName("ReplacementUser_Id");

		builder.Property(oa => oa.AccessToAbsentUserTickets)
			.HasColumnName("AccessToAbsentUserTickets");

		// Relationships
		builder
			.HasOne(oa => oa.ReplacementUser)
			.WithMany()
			.HasForeignKey(oa => oa.ReplacementUserId)
			.OnDelete(DeleteBehavior.Restrict)
			.IsRequired();

		// Global filter on every OngoingAbsence query unless IgnoreQueryFilters is used; it reads
		// through AbsentUser, so absences of users with UserRoleHd.NoAccess are never returned.
		builder.HasQueryFilter(oa => oa.AbsentUser.UserRoleHd != Domain.Enums.UserRoleHd.NoAccess);
	}
}
