/*
 * Maps FixedAssetType to view_fa_FATypes with lowercase columns and links each type to an optional
 * folder, whose Items collection lists the types in it. The source is excluded from migrations.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class FixedAssetTypeConfiguration
    : IEntityTypeConfiguration<FixedAssetType>
{
    public void Configure(
        EntityTypeBuilder<FixedAssetType> builder)
    {
        builder.ToTable("view_fa_FATypes");

        builder.Property(e => e.Id)
            .HasColumnName("id");

        builder.Property(e => e.Name)
            .HasColumnName("name");

        builder.Property(e => e.Category)
            .HasColumnName("category");

        // Builtin maps to a column spelled buildin, and this name has to match that spelling
        // exactly.
        builder.Property(e => e.Builtin)
            .HasColumnName("buildin");

        builder.Property(e => e.FolderId)
            .HasColumnName("folderid");

        builder.Metadata.SetIsTableExcludedFromMigrations(true);

        // FolderId may be null, so a type can sit outside any folder; deleting a tracked folder
        // also deletes its types.
        builder.HasOne<FixedAssetTypeFolder>(x => x.Folder)
            .WithMany(x => x.Items)
            .HasForeignKey(x => x.FolderId)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
