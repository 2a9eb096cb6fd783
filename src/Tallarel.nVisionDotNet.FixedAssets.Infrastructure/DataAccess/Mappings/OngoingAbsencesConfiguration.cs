/*
 * Maps OngoingAbsence to helpdesk.OngoingAbsences, keyed by the absent user's id, with one-to-one
 * links to the absent user and to the replacement user. The table is excluded from migrations.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class OngoingAbsencesConfiguration
    : IEntityTypeConfiguration<OngoingAbsence>
{
    public void Configure(EntityTypeBuilder<OngoingAbsence> builder)
    {
        builder.ToTable("OngoingAbsences", "helpdesk");

        builder.HasKey(user => user.Id);

        // The key Id is stored in AbsentUser_Id and also serves as the foreign key to the absent
        // user, so each absent user can have at most one row.
        builder.Property(user => user.Id)
            .HasColumnName("AbsentUser_Id");
        builder.Property(user => user.AbsenceId)
            .HasColumnName("Absence_Id");
        builder.Property(user => user.AbsenceEndDate)
            .HasColumnName("AbsenceEndDate");
        builder.Property(user => user.AbsenceStartDate)
            .HasColumnName("AbsenceStartDate");
        builder.Property(user => user.ReplacementUserId)
            .HasColumnName("ReplacementUser_Id");
        builder.Property(user => user.AccessToAbsentUserTickets)
            .HasColumnName("AccessToAbsentUserTickets");

        // Because this is one-to-one, the model treats ReplacementUserId as unique: a user is
        // expected to stand in for at most one absent user at a time.
        builder.HasOne(x => x.ReplacementUser)
            .WithOne()
            .HasForeignKey<OngoingAbsence>(oa => oa.ReplacementUserId)
            .IsRequired();

        builder.HasOne(x => x.AbsentUser)
            .WithOne()
            .HasForeignKey<OngoingAbsence>(oa => oa.Id)
            .IsRequired(false);

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
