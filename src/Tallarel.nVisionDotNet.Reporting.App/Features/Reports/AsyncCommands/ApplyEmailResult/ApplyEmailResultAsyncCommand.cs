/*
 * Handles the mail result notification for a sent report: it finds the report still queued under
 * the notified e-mail id and marks its delivery complete or failed. Commands are partitioned by
 * EmailId, and a notification that matches no queued report is dropped with a debug log.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Messaging.Partitioning;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.ApplyEmailResult;

/// <summary>
/// Delivers an e-mail sending result notification received from the nVision Service.
/// </summary>
[EntityIdPartitioningStrategy(nameof(EmailId))]
public class ApplyEmailResultAsyncCommand : IAsyncCommand
{
    public required string EmailId { get; init; }
    /// <summary>
    /// Only true counts as success; null and false both fail the delivery.
    /// </summary>
    public bool? Result { get; init; }
    public string? ErrorCode { get; init; }
    public string? Error { get; init; }
}

public sealed class ApplyEmailResultAsyncCommandHandler(
    INVisionDbContext dbContext,
    ILogger<ApplyEmailResultAsyncCommandHandler> logger)
    : ICommandHandler<ApplyEmailResultAsyncCommand>
{
    private INVisionDbContext dbContext = dbContext;
    private ILogger<ApplyEmailResultAsyncCommandHandler> logger = logger;

    public async Task Handle(ApplyEmailResultAsyncCommand request, CancellationToken cancellationToken)
    {
        // Filtering on Queued makes a repeated or late notification for a report that is already
        // completed or failed a no-op.
        var report = await dbContext.Reports
            .Include(x => x.Template)
            .Include(x => x.Schedule)
            .FirstOrDefaultAsync(
                x => x.DeliveryEmailId == request.EmailId && x.DeliveryStatus == nVisionDotNet.Domain.Reports.ReportDeliveryStatus.Queued,
                cancellationToken);
        if (report is null)
        {
            logger.LogDebug("No report queued with email id {EmailId}; ignoring notification.", request.EmailId);
            return;
        }

        var now = DateTime.UtcNow;
        if (request.Result == true)
        {
            // The report's stored recipient JSON is passed through unchanged as the delivered
            // addresses.
            report.CompleteDelivery(now, report.EmailAddressesJson);
            return;
        }

        // The notified error text is only logged; the report records the generic SendFailed
        // message whether or not an error was supplied.
        if (!string.IsNullOrEmpty(request.Error))
        {
            logger.LogWarning("E-mail {EmailId} delivery failed: {Error} (errorCode: {ErrorCode})", request.EmailId, request.Error, request.ErrorCode);
        }
        report.FailDelivery(now, ReportDeliveryErrorMessages.SendFailed, report.EmailAddressesJson);
    }
}
