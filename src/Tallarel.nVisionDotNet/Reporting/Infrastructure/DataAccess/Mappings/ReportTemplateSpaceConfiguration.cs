/*
 * Maps the report template space entity, covering its column order and limits and its visibility
 * enum, which is stored as text. It also maps its user group links, which are deleted together
 * with the space, the users who created and updated it, and a name that must be unique among
 * spaces that are not soft deleted. Both user navigations load with every query for spaces.
 */
using System;
using System.Linq;
using Tallarel.nVisionDotNet.Domain.ReportTemplateSpaces;
using Tallarel.nVisionDotNet.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal class ReportTemplateSpaceConfiguration : IEntityTypeConfiguration<ReportTemplateSpace>
{
    public void Configure(EntityTypeBuilder<ReportTemplateSpace> builder)
    {
        // Base entity
        builder.Property(x => x.Id).HasColumnOrder(0);
        builder.Property(x => x.CreatedDate).HasColumnOrder(1);
        builder.Property(x => x.CreatedBy).HasColumnOrder(2);
        builder.Property(x => x.UpdatedDate).HasColumnOrder(3);
        builder.Property(x => x.UpdatedBy).HasColumnOrder(4);

        builder.Property(x => x.Name).HasColumnOrder(5).IsRequired().HasMaxLength(100);
        // The visibility column is sized from the longest enum name but is never shorter than 20.
        // A longest name of 7 characters gives 20, and one of 24 gives 24. Values are stored as
        // their names, and reading text that Enum.Parse cannot match throws.
        var visibilityMaxLength = Enum.GetNames(typeof(ReportTemplateSpaceVisibility))
            .Max(name => name.Length);
        builder.Property(x => x.Visibility).HasColumnOrder(6).IsRequired().HasMaxLength(visibilityMaxLength <= 20 ? 20 : visibilityMaxLength)
            .HasConversion(v => v.ToString(), v => (ReportTemplateSpaceVisibility)Enum.Parse(typeof(ReportTemplateSpaceVisibility), v));

        builder.Property(x => x.SoftDeleted).HasColumnOrder(7);
        builder.Property(x => x.Code).HasColumnOrder(8).HasMaxLength(100);
        builder.Property(x => x.IsPredefined).HasColumnOrder(9);
        builder.Property(x => x.PredefinedSpaceType).HasColumnOrder(10);
        builder.Property(x => x.Description).HasColumnOrder(11).HasMaxLength(500);
        builder.Property(x => x.IsActive).HasColumnOrder(12);

        // Relations
        builder.HasMany(x => x.UserGroups).WithOne()
            .HasForeignKey(x => x.ReportTemplateSpaceId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne<User>(x => x.CreatedByUser).WithMany()
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasOne<User>(x => x.UpdatedByUser).WithMany()
            .HasForeignKey(x => x.UpdatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Restrict);

        builder.HasIndex(x => new { x.Name }).IsUnique()
            .HasFilter($"\"{nameof(ReportTemplateSpace.SoftDeleted)}\" = False");

        // Auto-included navigations are joined into each space query unless the query opts out
        // with IgnoreAutoIncludes.
        builder.Navigation(x => x.CreatedByUser).AutoInclude();
        builder.Navigation(x => x.UpdatedByUser).AutoInclude();
    }
}
