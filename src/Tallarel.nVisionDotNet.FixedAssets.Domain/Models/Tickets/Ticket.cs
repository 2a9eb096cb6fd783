/*
 * Minimal ticket row seen from the asset side, whose deleted flag and status only this assembly
 * may change.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Tickets;

public class Ticket : IEntity<Guid>
{
    private Ticket()
    {
    }

    public Guid Id { get; private set; }
    public int DisplayId { get; private set; }
    public bool Deleted { get; internal set; }
    public TicketStatus Status { get; internal set; }
}
