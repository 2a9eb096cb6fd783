/*
 * Maps SeedsHistory with the seed's string identifier as key, so each seed can be recorded only
 * once; SeedId comes first and SeedDate second in the created table, and both are required.
 */
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal class SeedsHistoryConfiguration : IEntityTypeConfiguration<SeedsHistory>
{
    public void Configure(EntityTypeBuilder<SeedsHistory> builder)
    {
        builder.HasKey(x => x.SeedId);

        builder.Property(x => x.SeedId)
            .HasMaxLength(200)
            .IsRequired()
            .HasColumnOrder(0);

        builder.Property(x => x.SeedDate)
            .IsRequired()
            .HasColumnOrder(1);
    }
}
