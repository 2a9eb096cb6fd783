/*
 * Maps the seed history table, with one row per seed id, which is the key of up to 200 characters,
 * and the date that seed was recorded; a second row with the same id is rejected.
 */
using Tallarel.nVisionDotNet.Reporting.App.Services.Seeds.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal class SeedsHistoryConfiguration : IEntityTypeConfiguration<SeedsHistory>
{
    public void Configure(EntityTypeBuilder<SeedsHistory> builder)
    {
        builder.HasKey(x => x.SeedId);
        builder.Property(x => x.SeedId).HasColumnOrder(0).HasMaxLength(200).IsRequired();
        builder.Property(x => x.SeedDate).HasColumnOrder(1).IsRequired();
    }
}
