/*
 * Maps report parameter sets to their table for EF Core, which calls Configure once while building
 * the model. Configure fixes column order, required flags and the name length, ties each set to
 * one template and up to two audit users, and adds an index and a query filter that depends on the
 * template navigation. Changes here take effect only through a rebuilt model and a migration.
 */
using Tallarel.nVisionDotNet.Domain.ReportParameterSets;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

/// <summary>
/// EF Core configuration for the ReportParameterSet entity.
/// Adds a (TemplateId, Name) index plus the soft-delete
/// filter that hides these rows whenever the parent template is soft-deleted.
/// </summary>
internal sealed class ReportParameterSetConfiguration : IEntityTypeConfiguration<ReportParameterSet>
{
    public void Configure(EntityTypeBuilder<ReportParameterSet> builder)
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

        _ = builder.Property(x => x.ParametersJson)
            .HasColumnOrder(3)
            .IsRequired();

        _ = builder.Property(x => x.ParametersSchemaVersion)
            .HasColumnOrder(4)
            .IsRequired();

        _ = builder.Property(x => x.CreatedBy)
            .HasColumnOrder(5);

        _ = builder.Property(x => x.CreatedDate)
            .HasColumnOrder(6);

        _ = builder.Property(x => x.UpdatedBy)
            .HasColumnOrder(7);

        _ = builder.Property(x => x.UpdatedDate)
            .HasColumnOrder(8);

        // The template link is required, and Restrict means the database refuses to delete a
        // template row that still has parameter sets instead of removing them, so those sets must
        // be deleted first.
        _ = builder.HasOne<ReportTemplate>(x => x.Template)
            .WithMany()
            .HasForeignKey(x => x.TemplateId)
            .IsRequired()
            .OnDelete(DeleteBehavior.Restrict);

        // Audit user links are optional, so CreatedBy and UpdatedBy may be null. Restrict blocks
        // deleting a user who is still referenced here.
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

        // Any set whose parent template is soft-deleted disappears too.
        _ = builder.HasQueryFilter(f => !f.Template.SoftDeleted);

        // Every query on parameter sets loads both audit users unless the query calls
        // IgnoreAutoIncludes, which adds these joins to each read.
        _ = builder.Navigation(x => x.CreatedByUser)
            .AutoInclude();

        _ = builder.Navigation(x => x.UpdatedByUser)
            .AutoInclude();
    }
}
