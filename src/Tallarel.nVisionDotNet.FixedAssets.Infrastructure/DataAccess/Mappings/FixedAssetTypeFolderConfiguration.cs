/*
 * Maps FixedAssetTypeFolder to view_fa_FATypeFolders with id and name columns and excludes it from
 * migrations; FixedAssetTypeConfiguration maps the Items collection that links each folder to its
 * types.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class FixedAssetTypeFolderConfiguration
    : IEntityTypeConfiguration<FixedAssetTypeFolder>
{
    public void Configure(
        EntityTypeBuilder<FixedAssetTypeFolder> builder)
    {
        builder.ToTable("view_fa_FATypeFolders");

        builder.Property(e => e.Id)
            .HasColumnName("id");

        builder.Property(e => e.Name)
            .HasColumnName("name");

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
