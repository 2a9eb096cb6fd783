/*
 * Emails a successfully generated report file to its schedule's recipients and records the outcome
 * on the report entity. Handle loads the report with its file, schedule and templates, and checks
 * that generation succeeded and delivery is still pending. It then turns the schedule's recipients
 * JSON into a mailbox map through DeserializeRecipients and ResolveMailboxesAsync. Content is
 * built and sent through the mail connector. A queued send stores the email id and schedules a
 * delivery check CheckDelay later, a direct success completes delivery, and a refusal or exception
 * fails delivery with a message.
 */
using Tallarel.nVisionDotNet.Common.App.Commands;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Domain.Reports;
using Tallarel.nVisionDotNet.Reporting.App.Extensions;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.CheckEmailDelivery;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Services.Email;
using Tallarel.nVisionDotNet.Reporting.Contracts.ReportSchedules;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.App.Features.Reports.AsyncCommands.DeliverReport;

public sealed class DeliverReportAsyncCommandHandler(
    INVisionDbContext dbContext,
    IMailServerConnector reportDeliveryConnector,
    IEmailContentProvider emailContentProvider,
    ICommandScheduler commandScheduler,
    IOptions<HostSettings> hostSettings,
    ILogger<DeliverReportAsyncCommandHandler> logger)
    : ICommandHandler<DeliverReportAsyncCommand>
{
    /// <summary>
    /// Gap between queuing and the scheduled CheckEmailDeliveryAsyncCommand: a send queued at time
    /// t is checked at t plus two minutes.
    /// </summary>
    public static readonly TimeSpan CheckDelay = TimeSpan.FromMinutes(2);

    public async Task Handle(DeliverReportAsyncCommand request, CancellationToken cancellationToken)
    {
        var report = await dbContext.Reports
            .Include(x => x.File)
            .Include(x => x.Schedule)
            .Include(x => x.Template)
            .Include(x => x.TemplateVersion)
            .FirstOrDefaultAsync(x => x.Id == request.ReportId, cancellationToken);
        if (report is null)
        {
            logger.LogDebug("Report {ReportId} not found; skipping delivery.",
                request.ReportId);
            return;
        }

        // This guard makes a repeated command for a report that is already queued, delivered or
        // failed return without sending again.
        if (report.GenerationStatus != ReportStatus.Succeeded || report.DeliveryStatus != ReportDeliveryStatus.Pending)
        {
            logger.LogDebug("Report {ReportId} is not pending delivery (GenerationStatus={GenerationStatus}, DeliveryStatus={DeliveryStatus}); skipping delivery.",
                report.Id,
                report.GenerationStatus,
                report.DeliveryStatus);
            return;
        }

        // When the report has no schedule or the JSON is null, an empty ReportRecipient is used,
        // which fails the empty-recipient check below.
        var recipients = DeserializeRecipients(report.Schedule?.RecipientsJson);
        if (recipients.EmailAddresses.Count == 0 && recipients.Users.Count == 0)
        {
            logger.LogWarning("Report {ReportId} has no recipients; failing delivery.",
                report.Id);
            report.FailDelivery(DateTime.UtcNow, ReportDeliveryErrorMessages.NoRecipients, null);
            return;
        }

        // Recipients can be listed yet resolve to nothing, for example only blank addresses or
        // only users who are deleted or have no email, hence this second empty check.
        var mailboxes = await ResolveMailboxesAsync(recipients, cancellationToken);
        if (mailboxes.Count == 0)
        {
            logger.LogWarning("Report {ReportId} has no recipient email addresses; failing delivery.",
                report.Id);
            report.FailDelivery(DateTime.UtcNow, ReportDeliveryErrorMessages.NoRecipients, null);
            return;
        }

        // The dictionary keys are the bare addresses, and these are what every later outcome
        // records, including failures.
        var emailAddressesJson = JsonSerializeExtensions.SerializeEmailAddresses([..mailboxes.Keys]);

        if (report.File is null)
        {
            logger.LogWarning("Report {ReportId} has no generated file; failing delivery.",
                report.Id);
            report.FailDelivery(DateTime.UtcNow, ReportDeliveryErrorMessages.ReportFileMissing, null);
            return;
        }

        try
        {
            // Content generation is wrapped in the host settings' RunWithUiCultureAsync rather
            // than running under the current thread's culture.
            var mail = await hostSettings.Value.RunWithUiCultureAsync(() =>
                emailContentProvider.GetReportDeliveryMailAsync(report, report.Schedule));

            var response = await reportDeliveryConnector.SendAsync(new SendEmailRequest
            {
                Subject = mail.Subject,
                Content = mail.Content,
                To = MailboxFormatter.Join(mailboxes.Values),
                Attachments =
                [
                    new MailAttachment
                    {
                        Content = report.File.Data,
                        FileName = report.File.FileName,
                        ContentId = report.File.Id.ToString(),
                        ContentType = report.FileFormat.ToContentType(),
                        ContentDisposition = ContentDisposition.Attachment
                    }
                ]
            }, cancellationToken);

            // Queued is tested before Result. A queued send with an email id leaves the final
            // outcome to the scheduled check. Queued with an empty id falls through to the Result
            // test.
            if (response.Queued == true && !string.IsNullOrEmpty(response.EmailId))
            {
                // One timestamp serves as both the recorded queue date and the base of the check
                // time, so the check falls exactly CheckDelay after the stored date.
                var deliveryQueuedDate = DateTime.UtcNow;
                report.QueueDelivery(deliveryQueuedDate,
                    response.EmailId,
                    emailAddressesJson);
                await commandScheduler.ScheduleAsync(new CheckEmailDeliveryAsyncCommand
                {
                    ReportId = report.Id,
                    EmailId = response.EmailId
                }, deliveryQueuedDate + CheckDelay);
            }
            else if (response.Result == true)
            {
                report.CompleteDelivery(DateTime.UtcNow,
                    emailAddressesJson);
            }
            else
            {
                // Known error codes become fixed messages, while the connector's raw error and
                // code still go to the log.
                var message = ResolveFailureMessage(response);
                logger.LogWarning("Failed to deliver report {ReportId}: {Error} (errorCode: {ErrorCode})",
                    report.Id,
                    response.Error,
                    response.ErrorCode);
                report.FailDelivery(DateTime.UtcNow, message, emailAddressesJson);
            }
        }
        catch (Exception exception)
        {
            // Any exception from building or sending the mail, cancellation included, is turned
            // into a failed delivery carrying the exception message instead of propagating.
            logger.LogError(exception, "Failed to deliver report {ReportId}.",
                report.Id);
            report.FailDelivery(DateTime.UtcNow, exception.Message, emailAddressesJson);
        }
    }

    /// <summary>
    /// Keys compare case-insensitively, so two addresses differing only in letter case count as one
    /// recipient. Each value is the text placed in the To header.
    /// </summary>
    private async Task<Dictionary<string, string>> ResolveMailboxesAsync(ReportRecipient recipients,
        CancellationToken cancellationToken)
    {
        var mailboxes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        // Blank entries are dropped, and TryAdd keeps the first of any case-variant duplicates.
        foreach (var emailAddress in recipients.EmailAddresses.Where(emailAddress => !string.IsNullOrWhiteSpace(emailAddress)))
        {
            mailboxes.TryAdd(emailAddress, emailAddress);
        }

        var userIds = recipients.Users;
        if (userIds.Count > 0)
        {
            // Deleted users are excluded, and only the three columns needed to format a mailbox
            // are fetched.
            var users = await dbContext.Users
                .Where(x => userIds.Contains(x.Id) && !x.Deleted)
                .Select(x => new
                {
                    x.Email,
                    x.FullName,
                    x.UserName
                })
                .ToListAsync(cancellationToken);

            foreach (var user in users.Where(user => !string.IsNullOrWhiteSpace(user.Email)))
            {
                // The indexer, unlike TryAdd above, overwrites, so a user whose email also appears
                // as a plain address replaces it with the formatted mailbox.
                mailboxes[user.Email!] = MailboxFormatter.Format(user.Email!,
                    MailboxFormatter.GetDisplayName(user.FullName, user.UserName));
            }
        }

        return mailboxes;
    }

    private ReportRecipient DeserializeRecipients(string? recipientsJson)
    {
        return recipientsJson?.DeserializeRecipient(logger, true) ?? new ReportRecipient();
    }

    private static string ResolveFailureMessage(SendEmailResponse response)
    {
        // For example, a response with no recognised code and a non-empty Error uses that Error
        // text; with no code and no Error it falls back to SendFailed.
        return response.ErrorCode switch
        {
            MailSendErrorCodes.NotificationsDisabled => ReportDeliveryErrorMessages.MailboxSendingDisabled,
            MailSendErrorCodes.MailerNotConfigured => ReportDeliveryErrorMessages.MailerNotConfigured,
            MailSendErrorCodes.NoRecipients => ReportDeliveryErrorMessages.NoRecipients,
            _ when !string.IsNullOrEmpty(response.Error) => response.Error,
            _ => ReportDeliveryErrorMessages.SendFailed
        };
    }
}
