/*
 * Maps the report entity to its table. Configure fixes the order of 22 columns, marks the required
 * ones, and links each report to its template, template version, schedule, creating user,
 * canceling user and file. Most indexes are partial and cover only rows that are not soft-deleted,
 * while two more partial indexes key on GenerationStatus values. A global query filter and an
 * automatic include of the creating user then shape every query for reports.
 */
using Tallarel.nVisionDotNet.Domain.Reports;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal sealed class ReportConfiguration : IEntityTypeConfiguration<Report>
{
    /// <summary>
    /// This raw SQL filter is shared by the partial indexes. The quoted name must match the
    /// SoftDeleted column exactly, because the text goes into the index definition as written.
    /// </summary>
    private const string NotSoftDeleted = "NOT \"SoftDeleted\"";

    public void Configure(EntityTypeBuilder<Report> builder)
    {
        builder.Property(x => x.Id).HasColumnOrder(0);

        builder.Property(x => x.TemplateId)
            .IsRequired()
            .HasColumnOrder(1);

        builder.Property(x => x.TemplateVersionId).HasColumnOrder(2);

        builder.Property(x => x.ScheduleId).HasColumnOrder(3);

        builder.Property(x => x.CreatedBy).HasColumnOrder(4);

        builder.Property(x => x.CanceledBy).HasColumnOrder(5);

        builder.Property(x => x.FileId).HasColumnOrder(6);

        builder.Property(x => x.Trigger)
            .IsRequired()
            .HasColumnOrder(7);

        builder.Property(x => x.CreatedDate)
            .IsRequired()
            .HasColumnOrder(8);

        builder.Property(x => x.StartedDate).HasColumnOrder(9);

        builder.Property(x => x.CompletedDate).HasColumnOrder(10);

        builder.Property(x => x.DeliveredDate).HasColumnOrder(11);

        builder.Property(x => x.GenerationStatus)
            .IsRequired()
            .HasColumnOrder(12);

        builder.Property(x => x.GenerationErrorMessage).HasColumnOrder(13);

        builder.Property(x => x.DeliveryStatus)
            .IsRequired()
            .HasColumnOrder(14);

        builder.Property(x => x.DeliveryErrorMessage).HasColumnOrder(15);

        builder.Property(x => x.FileFormat)
            .IsRequired()
            .HasColumnOrder(16);

        builder.Property(x => x.NeedsAttention)
            .IsRequired()
            .HasColumnOrder(17);

        builder.Property(x => x.ParametersJson).HasColumnOrder(18);

        builder.Property(x => x.SoftDeleted).HasColumnOrder(19);

        builder.Property(x => x.DeliveryEmailId).HasColumnOrder(20);

        builder.Property(x => x.DeliveryQueuedDate).HasColumnOrder(21);

        // Restrict means a template, version, schedule or user that a report still references
        // cannot be deleted; the delete fails instead of cascading.
        builder
            .HasOne(x => x.Template)
            .WithMany()
            .HasForeignKey(x => x.TemplateId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Restrict);

        builder
            .HasOne(x => x.TemplateVersion)
            .WithMany()
            .HasForeignKey(x => x.TemplateVersionId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        builder
            .HasOne(x => x.Schedule)
            .WithMany()
            .HasForeignKey(x => x.ScheduleId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        builder
            .HasOne(x => x.CreatedByUser)
            .WithMany()
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        builder
            .HasOne(x => x.CanceledByUser)
            .WithMany()
            .HasForeignKey(x => x.CanceledBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        // Unlike the other links, deleting the file keeps the report and clears its FileId.
        builder
            .HasOne(x => x.File)
            .WithMany()
            .HasForeignKey(x => x.FileId)
            .OnDelete(DeleteBehavior.SetNull);

        builder.HasIndex(x => x.TemplateId)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.TemplateVersionId)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.CreatedBy)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.CanceledBy)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.DeliveryStatus)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.CreatedDate)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.CompletedDate)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.NeedsAttention)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.DeliveryEmailId)
            .HasFilter(NotSoftDeleted);

        builder.HasIndex(x => x.ScheduleTime)
            .HasFilter(NotSoftDeleted);

        // This index is filtered on FileId alone, so soft-deleted reports that have a file stay
        // indexed, while reports without a file are left out.
        builder.HasIndex(x => x.FileId)
            .HasFilter("\"FileId\" IS NOT NULL");

        builder.HasIndex(x => new { x.ScheduleId, x.ScheduleTime })
            .HasFilter(NotSoftDeleted);

        // The interpolation yields "GenerationStatus" = 0, so the index is unique among rows with
        // that status. Each schedule can therefore have at most one such report, counting
        // soft-deleted ones too.
        builder.HasIndex(x => x.ScheduleId, "IX_Reports_ScheduleId_Planned")
            .IsUnique()
            .HasFilter($"\"{nameof(Report.GenerationStatus)}\" = {0}");

        // The filter text becomes "GenerationStatus" IN (1, 2) AND NOT "SoftDeleted"; the space at
        // the end of the first part keeps AND apart from the closing parenthesis.
        builder.HasIndex(x => x.GenerationStatus, "IX_Reports_GenerationStatus_InProgress")
            .HasFilter($"\"{nameof(Report.GenerationStatus)}\" IN ({1}, {2}) " +
                       $"AND {NotSoftDeleted}");

        // Reports are hidden when they or their template are soft-deleted; the template check
        // makes each query join the template table.
        builder.HasQueryFilter(f => !f.Template.SoftDeleted && !f.SoftDeleted);

        // Every report query also loads the creating user, so call sites need no Include for it.
        builder.Navigation(x => x.CreatedByUser).AutoInclude();
    }
}
