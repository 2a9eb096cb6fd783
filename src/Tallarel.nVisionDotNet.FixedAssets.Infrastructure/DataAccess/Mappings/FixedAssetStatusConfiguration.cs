/*
 * Maps FixedAssetStatus to the view_fa_FAStatuses source with lowercase column names and excludes
 * that source from migrations.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class FixedAssetStatusConfiguration
    : IEntityTypeConfiguration<FixedAssetStatus>
{
    public void Configure(
        EntityTypeBuilder<FixedAssetStatus> builder)
    {
        // No schema is passed, so the model's default schema applies.
        builder.ToTable("view_fa_FAStatuses");

        builder.Property(e => e.Id)
            .HasColumnName("id");

        // Names such as order and default are SQL keywords; EF Core delimits the identifiers it
        // generates, so they can be used as column names.
        builder.Property(e => e.Order)
            .HasColumnName("order");

        builder.Property(e => e.Description)
            .HasColumnName("descr");

        builder.Property(e => e.Text)
            .HasColumnName("text");

        builder.Property(e => e.Color)
            .HasColumnName("color");

        builder.Property(e => e.Default)
            .HasColumnName("default");

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
