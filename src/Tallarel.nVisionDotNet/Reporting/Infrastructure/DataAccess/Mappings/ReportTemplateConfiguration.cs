/*
 * Maps report templates for EF Core, which calls Configure once while building the model. It sets
 * column order and limits, a value comparer for the layout bytes, a default schema version, and
 * links to a folder, saved versions and audit users. Deleting a folder or user that is still
 * referenced is restricted, while versions are deleted together with their template. Indexes
 * enforce Url uniqueness and support folder browsing and the soft-delete flag. Both audit users
 * load with every query.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.ReportTemplates;
using Tallarel.nVisionDotNet.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

/// <summary>
/// EF Core configuration for the ReportTemplate entity.
/// Defines property constraints, indexes, and relationships.
/// </summary>
internal sealed class ReportTemplateConfiguration : IEntityTypeConfiguration<ReportTemplate>
{
    public void Configure(EntityTypeBuilder<ReportTemplate> builder)
    {
        _ = builder.Property(x => x.Id)
            .HasColumnOrder(0);

        _ = builder.Property(x => x.CreatedDate)
            .HasColumnOrder(1);

        _ = builder.Property(x => x.CreatedBy)
            .HasColumnOrder(2);

        _ = builder.Property(x => x.UpdatedDate)
            .HasColumnOrder(3);

        _ = builder.Property(x => x.UpdatedBy)
            .HasColumnOrder(4);

        // Url is capped at 100 characters, and the unique index further down keeps any two
        // templates from sharing one.
        _ = builder.Property(x => x.Url)
            .HasColumnOrder(5)
            .IsRequired()
            .HasMaxLength(100);

        _ = builder.Property(x => x.Name)
            .HasColumnOrder(6)
            .IsRequired()
            .HasMaxLength(100);

        // Change tracking compares layout arrays by reference and snapshots the same instance.
        // Editing bytes inside the existing array is therefore not seen as a change, and only
        // assigning a new array marks LayoutData modified. EF also skips copying and scanning the
        // bytes on each detect-changes pass.
        builder.Property(x => x.LayoutData)
            .HasColumnOrder(7)
            .IsRequired()
            .Metadata.SetValueComparer(new ValueComparer<byte[]>(
                (obj, otherObj) => object.ReferenceEquals(obj, otherObj),
                obj => obj.GetHashCode(),
                obj => obj));

        _ = builder.Property(x => x.FolderId)
            .HasColumnOrder(8)
            .IsRequired();

        _ = builder.Property(x => x.IsPredefined)
            .HasColumnOrder(9);

        _ = builder.Property(x => x.Description)
            .HasColumnOrder(10)
            .HasMaxLength(1000);

        _ = builder.Property(x => x.SoftDeleted)
            .HasColumnOrder(11);

        // EF leaves this column out of the INSERT when the value equals the CLR default. A
        // template saved with ParametersSchemaVersion 0 is therefore stored as 1 by the database.
        _ = builder.Property(x => x.ParametersSchemaVersion)
            .HasColumnOrder(12)
            .IsRequired()
            .HasDefaultValue(1);

        _ = builder.Property(x => x.PredefinedSpaceType)
            .HasColumnOrder(13);

        _ = builder.Property(x => x.IsActive)
            .HasColumnOrder(14);

        // The folder link has no IsRequired call here. Restrict blocks deleting a folder that
        // still holds templates.
        _ = builder.HasOne<ReportTemplateFolder>(x => x.Folder)
            .WithMany()
            .HasForeignKey(x => x.FolderId)
            .OnDelete(DeleteBehavior.Restrict);

        // One-to-many: a template can have any number of saved version
        // blobs. Cascade delete is intentional — once the template row
        // is hard-deleted, the version payloads are meaningless.
        _ = builder.HasMany(x => x.Versions)
            .WithOne()
            .HasForeignKey(x => x.ReportTemplateId)
            .OnDelete(DeleteBehavior.Cascade);

        // Audit user links are optional foreign keys. Restrict keeps a referenced user from being
        // deleted.
        _ = builder.HasOne<User>(x => x.CreatedByUser)
            .WithMany()
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        _ = builder.HasOne<User>(x => x.UpdatedByUser)
            .WithMany()
            .HasForeignKey(x => x.UpdatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        // The unique index has no filter, so a soft-deleted template still holds its Url and no
        // new template can reuse it.
        _ = builder.HasIndex(x => x.Url)
            .IsUnique();

        _ = builder.HasIndex(x => x.FolderId);

        // This composite index is not unique, so two templates in one folder may share a name.
        _ = builder.HasIndex(x => new { x.FolderId, x.Name });

        _ = builder.HasIndex(x => x.SoftDeleted);

        // Both audit users are loaded by every template query unless that query calls
        // IgnoreAutoIncludes.
        _ = builder.Navigation(x => x.CreatedByUser)
            .AutoInclude();

        _ = builder.Navigation(x => x.UpdatedByUser)
            .AutoInclude();
    }
}
