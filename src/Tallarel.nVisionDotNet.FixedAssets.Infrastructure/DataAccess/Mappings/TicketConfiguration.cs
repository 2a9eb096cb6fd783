/*
 * Maps Ticket to helpdesk.Tickets with Id as its key. The entity is the ticket end of TicketAsset
 * links and is excluded from migrations.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Tickets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class TicketConfiguration
    : IEntityTypeConfiguration<Ticket>
{
    public void Configure(
        EntityTypeBuilder<Ticket> builder)
    {
        builder.ToTable("Tickets", "helpdesk");

        builder.HasKey(x => x.Id);

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
