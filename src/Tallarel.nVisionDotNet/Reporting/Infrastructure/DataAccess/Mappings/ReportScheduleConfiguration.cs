/*
 * Maps report schedules for EF Core. It sets a fixed column order, required flags and lengths on
 * name, cron and recipients, a required template link, optional audit-user links, two indexes that
 * involve the name, and audit users that load automatically. No query filter is set here, so any
 * filtering on SoftDeleted or on the template's state is left to the queries themselves.
 */
using Tallarel.nVisionDotNet.Domain.ReportSchedules;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

/// <summary>
/// EF Core configuration for the ReportSchedule entity.
/// Adds a (TemplateId, Name) index for per-template lookups
/// and an index on the name.
/// </summary>
internal sealed class ReportScheduleConfiguration : IEntityTypeConfiguration<ReportSchedule>
{
    public void Configure(EntityTypeBuilder<ReportSchedule> builder)
    {
        _ = builder.Property(x => x.Id)
            .HasColumnOrder(0);

        _ = builder.Property(x => x.TemplateId)
            .HasColumnOrder(1)
            .IsRequired();

        _ = builder.Property(x => x.Name)
            .HasColumnOrder(2)
            .IsRequired()
            .HasMaxLength(200);

        _ = builder.Property(x => x.Description)
            .HasColumnOrder(3)
            .HasMaxLength(1000);

        _ = builder.Property(x => x.FileFormat)
            .HasColumnOrder(4)
            .IsRequired();

        // Cron expressions are stored as text of at most 100 characters. This mapping does not
        // check their syntax.
        _ = builder.Property(x => x.Cron)
            .HasColumnOrder(5)
            .IsRequired()
            .HasMaxLength(100);

        _ = builder.Property(x => x.StartDate)
            .HasColumnOrder(6)
            .IsRequired();

        _ = builder.Property(x => x.RecipientsJson)
            .HasColumnOrder(7)
            .IsRequired();

        // Unlike on parameter sets, the parameters JSON and its schema version are not marked
        // required here, so their nullability follows the entity's property types.
        _ = builder.Property(x => x.ParametersJson)
            .HasColumnOrder(8);

        _ = builder.Property(x => x.ParametersSchemaVersion)
            .HasColumnOrder(9);

        _ = builder.Property(x => x.CreatedBy)
            .HasColumnOrder(10);

        _ = builder.Property(x => x.CreatedDate)
            .HasColumnOrder(11);

        _ = builder.Property(x => x.UpdatedBy)
            .HasColumnOrder(12);

        _ = builder.Property(x => x.UpdatedDate)
            .HasColumnOrder(13);

        _ = builder.Property(x => x.SoftDeleted)
            .HasColumnOrder(14);

        // Restrict means the database refuses to delete a template that still has schedules until
        // those schedules are gone.
        _ = builder.HasOne<ReportTemplate>(x => x.Template)
            .WithMany()
            .HasForeignKey(x => x.TemplateId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Restrict);

        // Creator and updater are optional foreign keys. Restrict stops a referenced user from
        // being deleted.
        _ = builder.HasOne<Domain.Users.User>(x => x.CreatedByUser)
            .WithMany()
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        _ = builder.HasOne<Domain.Users.User>(x => x.UpdatedByUser)
            .WithMany()
            .HasForeignKey(x => x.UpdatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        // Per-template lookup by name.
        _ = builder.HasIndex(x => new { x.TemplateId, x.Name });

        // Schedule list sort / search by name.
        _ = builder.HasIndex(x => x.Name);

        // Both audit users are joined into every schedule query unless that query calls
        // IgnoreAutoIncludes.
        _ = builder.Navigation(x => x.CreatedByUser)
            .AutoInclude();

        _ = builder.Navigation(x => x.UpdatedByUser)
            .AutoInclude();
    }
}
