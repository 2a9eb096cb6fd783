/*
 * Polls the mail server for the outcome of a report e-mail and settles the report's delivery
 * state. Each check reloads the report and stops unless it is still queued under the same e-mail
 * id. A Sent status completes delivery, Failed fails it, and Unknown fails it as a lost result. A
 * missing status, any other status or a connector error schedules another check RetryDelay later,
 * until ResultTimeout has passed since queuing.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.CheckEmailDelivery;

[EntityIdPartitioningStrategy(nameof(ReportId))]
public class CheckEmailDeliveryAsyncCommand : IAsyncCommand
{
    public required Guid ReportId { get; init; }
    public required string EmailId { get; init; }
}

public sealed class CheckEmailDeliveryAsyncCommandHandler(
    INVisionDbContext dbContext,
    IMailServerConnector mailServerConnector,
    ICommandScheduler commandScheduler,
    ILogger<CheckEmailDeliveryAsyncCommandHandler> logger)
    : ICommandHandler<CheckEmailDeliveryAsyncCommand>
{
    /// <summary>Interval between subsequent e-mail sending status checks.</summary>
    public static readonly TimeSpan RetryDelay = TimeSpan.FromMinutes(10);

    /// <summary>Time after which e-mail sending without a definitive result is considered failed.</summary>
    public static readonly TimeSpan ResultTimeout = TimeSpan.FromHours(24);

    private INVisionDbContext dbContext = dbContext;
    private IMailServerConnector mailServerConnector = mailServerConnector;
    private ICommandScheduler commandScheduler = commandScheduler;
    private ILogger<CheckEmailDeliveryAsyncCommandHandler> logger = logger;

    public async Task Handle(CheckEmailDeliveryAsyncCommand request, CancellationToken cancellationToken)
    {
        var report = await dbContext.Reports
            .Include(x => x.Template)
            .Include(x => x.Schedule)
            .FirstOrDefaultAsync(x => x.Id == request.ReportId, cancellationToken);
        // Comparing EmailId as well as status means a check scheduled for one e-mail id ends here,
        // instead of settling a report now queued under a different id.
        if (report is null || report.DeliveryStatus != nVisionDotNet.Domain.Reports.ReportDeliveryStatus.Queued || report.DeliveryEmailId != request.EmailId)
        {
            logger.LogDebug("Report {ReportId} is no longer queued with email id {EmailId}; skipping delivery check.", request.ReportId, request.EmailId);
            return;
        }

        var now = DateTime.UtcNow;

        EmailStatusDto[] statuses;
        try
        {
            // A connector failure is treated like a pending status: the handler retries or times
            // out and does not fail the delivery at once.
            statuses = await mailServerConnector.GetStatusAsync([request.EmailId], cancellationToken);
        }
        catch (Exception exc)
        {
            logger.LogWarning(exc, "Failed to check e-mail delivery status for {EmailId}; retrying later.", request.EmailId);
            await RetryOrTimeoutAsync(report, request.EmailId, now);
            return;
        }

        // A status list without this id yields null, which falls to the default branch and
        // retries.
        var deliveryStatus = statuses.FirstOrDefault(x => x.EmailId == request.EmailId)?.Status;
        switch (deliveryStatus)
        {
            case EmailDeliveryStatus.Sent:
                report.CompleteDelivery(now, report.EmailAddressesJson);
                break;
            case EmailDeliveryStatus.Failed:
                // First cannot throw here, because a Failed status means a matching entry was
                // found above.
                var error = statuses.First(x => x.EmailId == request.EmailId).Error;
                if (!string.IsNullOrEmpty(error))
                {
                    logger.LogWarning("E-mail {EmailId} delivery failed: {Error}", request.EmailId, error);
                }
                report.FailDelivery(now, ReportDeliveryErrorMessages.SendFailed, report.EmailAddressesJson);
                break;
            case EmailDeliveryStatus.Unknown:
                report.FailDelivery(now, ReportDeliveryErrorMessages.DeliveryResultLost, report.EmailAddressesJson);
                break;
            // Covers null and any status not handled by the cases above.
            default:
                await RetryOrTimeoutAsync(report, request.EmailId, now);
                break;
        }
    }

    /// <summary>
    /// Fails the delivery with NoDeliveryResult once ResultTimeout has passed since queuing;
    /// otherwise it schedules a fresh check RetryDelay from now. For example, with delivery queued
    /// at 09:00, a check at 09:00 the next day sees 24h ≥ 24h and fails, while a check at 08:55
    /// schedules the next one for 09:05.
    /// </summary>
    private async Task RetryOrTimeoutAsync(nVisionDotNet.Domain.Reports.Report report, string emailId, DateTime now)
    {
        // Without a queued date the timeout cannot apply, so the check is always rescheduled.
        if (report.DeliveryQueuedDate.HasValue && now - report.DeliveryQueuedDate.Value >= ResultTimeout)
        {
            report.FailDelivery(now, ReportDeliveryErrorMessages.NoDeliveryResult, report.EmailAddressesJson);
            return;
        }

        await commandScheduler.ScheduleAsync(new CheckEmailDeliveryAsyncCommand
        {
            ReportId = report.Id,
            EmailId = emailId
        }, now + RetryDelay);
    }
}
