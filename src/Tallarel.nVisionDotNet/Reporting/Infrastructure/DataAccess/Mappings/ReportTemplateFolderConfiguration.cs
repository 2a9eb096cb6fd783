/*
 * Maps the report template folder entity with Entity Framework Core, setting a fixed column order,
 * length and required rules, and foreign keys to its space, its parent folder and the users who
 * created and last updated it. Configure runs while the model is built, and every relation here
 * uses Restrict, so deleting a referenced row is refused instead of cascading.
 */
using Tallarel.nVisionDotNet.Domain.ReportTemplateFolders;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal class ReportTemplateFolderConfiguration : IEntityTypeConfiguration<ReportTemplateFolder>
{
    public void Configure(EntityTypeBuilder<ReportTemplateFolder> builder)
    {
        // Base entity
        builder.Property(x => x.Id).HasColumnOrder(0);
        builder.Property(x => x.CreatedDate).HasColumnOrder(1);
        builder.Property(x => x.CreatedBy).HasColumnOrder(2);
        builder.Property(x => x.UpdatedDate).HasColumnOrder(3);
        builder.Property(x => x.UpdatedBy).HasColumnOrder(4);

        builder.Property(x => x.Name).HasColumnOrder(5).IsRequired().HasMaxLength(100);
        builder.Property(x => x.SpaceId).HasColumnOrder(6).IsRequired();
        builder.Property(x => x.ParentId).HasColumnOrder(7);
        builder.Property(x => x.SoftDeleted).HasColumnOrder(8);
        builder.Property(x => x.Code).HasColumnOrder(9).HasMaxLength(100);
        builder.Property(x => x.IsPredefined).HasColumnOrder(10);

        // Relations
        builder.HasOne<ReportTemplateSpace>(x => x.Space).WithMany()
            .HasForeignKey(x => x.SpaceId)
            .OnDelete(DeleteBehavior.Restrict);

        // A folder points to its parent folder, so the database refuses to delete a folder while
        // any other folder still names it as parent, and a tree has to be removed from the leaves
        // up.
        builder.HasOne<ReportTemplateFolder>(x => x.Parent).WithMany()
            .HasForeignKey(x => x.ParentId)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<User>(x => x.CreatedByUser).WithMany()
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<User>(x => x.UpdatedByUser).WithMany()
            .HasForeignKey(x => x.UpdatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        // A folder name may repeat only in a different space or under a different parent, or among
        // soft-deleted rows. The filter text quotes the property name, so it matches only while
        // the column keeps that name.
        builder.HasIndex(x => new { x.Name, x.SpaceId, x.ParentId }).IsUnique()
            .HasFilter($"\"{nameof(ReportTemplateFolder.SoftDeleted)}\" = False");
    }
}
