/*
 * Fails every report whose email delivery is still queued with a queue date earlier than the
 * command's ProcessStartedAt, using the DeliveryResultLost message. Each report keeps the
 * addresses it had stored when it was queued.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.MarkLostDeliveries;

public sealed class MarkLostDeliveriesAsyncCommandHandler(
    INVisionDbContext dbContext,
    ILogger<MarkLostDeliveriesAsyncCommandHandler> logger)
    : ICommandHandler<MarkLostDeliveriesAsyncCommand>
{
    public async Task Handle(MarkLostDeliveriesAsyncCommand request, CancellationToken cancellationToken)
    {
        // The strict less-than keeps deliveries queued at or after the cutoff untouched. Template
        // and Schedule are loaded along with each report.
        var lostReports = await dbContext.Reports
            .Include(x => x.Template)
            .Include(x => x.Schedule)
            .Where(x => x.DeliveryStatus == ReportDeliveryStatus.Queued &&
                        x.DeliveryQueuedDate < request.ProcessStartedAt)
            .ToListAsync(cancellationToken);

        // The early return skips the log line when nothing is lost.
        if (lostReports.Count == 0)
        {
            return;
        }

        // All reports marked in one run share the same completion timestamp.
        var deliveryCompletedDate = DateTime.UtcNow;

        foreach (var report in lostReports)
        {
            // The stored EmailAddressesJson is passed back so the failure keeps the recipients
            // recorded at queue time.
            report.FailDelivery(deliveryCompletedDate,
                ReportDeliveryErrorMessages.DeliveryResultLost,
                report.EmailAddressesJson);
        }

        logger.LogInformation("Marked {Count} report deliveries lost due to nVision service restart.", lostReports.Count);
    }
}
