/*
 * Maps the link between tickets and fixed assets with a composite key, so a given asset links to a
 * ticket only once. Deleting either side deletes the link rows.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DataContext.Configurations.Tickets;

public class TicketAssetConfiguration : EntityTypeConfiguration<TicketAsset>
{
    public TicketAssetConfiguration()
    {
        HasKey(e => new
        {
            e.TicketId,
            e.FixedAssetId
        });

        HasRequired(e => e.Ticket).WithMany(t => t.TicketAssets).HasForeignKey(e => e.TicketId).WillCascadeOnDelete();

        // The fixed asset keeps no collection of these links.
        HasRequired(e => e.FixedAsset).WithMany().HasForeignKey(e => e.FixedAssetId).WillCascadeOnDelete();
    }
}
