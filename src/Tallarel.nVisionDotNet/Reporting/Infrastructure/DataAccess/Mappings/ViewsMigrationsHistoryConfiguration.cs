/*
 * Maps the view-migration history record with Version as its key, both columns required, and
 * Version ordered before MigrationDate.
 */
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal class ViewsMigrationsHistoryConfiguration : IEntityTypeConfiguration<ViewsMigrationsHistory>
{
    public void Configure(EntityTypeBuilder<ViewsMigrationsHistory> builder)
    {
        // Keying on Version lets each view migration version be stored only once; inserting the
        // same version twice fails.
        builder.HasKey(x => x.Version);

        builder.Property(x => x.Version).HasColumnOrder(0).IsRequired();
        builder.Property(x => x.MigrationDate).HasColumnOrder(1).IsRequired();
    }
}
