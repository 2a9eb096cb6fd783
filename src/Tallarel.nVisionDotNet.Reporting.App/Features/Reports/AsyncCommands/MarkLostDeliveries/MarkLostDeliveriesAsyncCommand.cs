/*
 * Command carrying a cutoff time: deliveries still queued from before it are treated as lost.
 */
using Tallarel.nVisionDotNet.Common.Contracts.Commands;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.MarkLostDeliveries;

public class MarkLostDeliveriesAsyncCommand : ICommand
{
    public required DateTime ProcessStartedAt { get; init; }
}
