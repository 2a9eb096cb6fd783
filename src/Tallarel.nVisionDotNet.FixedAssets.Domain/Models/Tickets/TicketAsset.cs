/*
 * Link row pairing a ticket with a fixed asset plus an Order value; FixedAsset.TicketAssets holds
 * these rows.
 */
namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Tickets;

public class TicketAsset
{
    private TicketAsset()
    {
    }

    public Guid TicketId { get; private set; }
    public int FixedAssetId { get; private set; }
    public int Order { get; private set; }

    public Ticket Ticket { get; private set; } = default!;
    public FixedAsset FixedAsset { get; private set; } = default!;
}
