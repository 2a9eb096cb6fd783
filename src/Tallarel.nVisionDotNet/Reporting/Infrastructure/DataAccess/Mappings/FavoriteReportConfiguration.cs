/*
 * Maps the favorite report entity, which links a user to a report template and, optionally, a
 * schedule. Configure sets the column order and required columns, and wires three relationships
 * that each cascade deletes. It indexes lookups by user plus template or user plus schedule, and
 * hides favorites whose template is soft-deleted.
 */
using Tallarel.nVisionDotNet.Domain.FavoriteReports;
using Tallarel.nVisionDotNet.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal sealed class FavoriteReportConfiguration : IEntityTypeConfiguration<FavoriteReport>
{
    public void Configure(EntityTypeBuilder<FavoriteReport> builder)
    {
        builder.Property(x => x.Id).HasColumnOrder(0);

        builder.Property(x => x.UserId)
            .IsRequired()
            .HasColumnOrder(1);

        builder.Property(x => x.TemplateId)
            .IsRequired()
            .HasColumnOrder(2);

        builder.Property(x => x.ScheduleId)
            .IsRequired(false)
            .HasColumnOrder(3);

        builder.Property(x => x.CreationDate)
            .IsRequired()
            .HasColumnOrder(4);

        builder
            .HasOne(x => x.Template)
            .WithMany()
            .HasForeignKey(x => x.TemplateId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Cascade);

        builder
            .HasOne(x => x.Schedule)
            .WithMany()
            .HasForeignKey(x => x.ScheduleId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Cascade);

        // There is no navigation on either side; this relationship exists so that deleting a user
        // also removes that user's favorites.
        builder
            .HasOne<User>()
            .WithMany()
            .HasForeignKey(x => x.UserId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasIndex(x => new { x.UserId, x.TemplateId });
        builder.HasIndex(x => new { x.UserId, x.ScheduleId });

        // Soft-deleting a template hides its favorites from queries unless filters are ignored;
        // the rows themselves stay in the table.
        builder.HasQueryFilter(f => !f.Template.SoftDeleted);
    }
}
