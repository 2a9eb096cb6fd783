/*
 * Maps TicketAsset as the link table helpdesk.TicketAssets between tickets and fixed assets and
 * excludes it from migrations.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Tickets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class TicketAssetConfiguration
    : IEntityTypeConfiguration<TicketAsset>
{
    public void Configure(EntityTypeBuilder<TicketAsset> builder)
    {
        builder.ToTable("TicketAssets", "helpdesk");

        // The composite key of TicketId and FixedAssetId allows each asset to appear at most once
        // per ticket.
        builder.HasKey(e => new { e.TicketId, e.FixedAssetId });

        // Deleting a tracked ticket or asset also deletes its link rows; only FixedAsset exposes a
        // collection of these links.
        builder.HasOne<Ticket>(e => e.Ticket)
            .WithMany()
            .HasForeignKey(e => e.TicketId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.HasOne<FixedAsset>(e => e.FixedAsset)
            .WithMany(t => t.TicketAssets)
            .HasForeignKey(e => e.FixedAssetId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
