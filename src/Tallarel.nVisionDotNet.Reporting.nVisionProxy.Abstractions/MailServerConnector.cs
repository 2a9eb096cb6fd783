/*
 * Defines the mail server contract and shared error codes. Sending returns a SendEmailResponse,
 * and status lookups take a collection of email ids, such as the one a send response carries.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;

public interface IMailServerConnector
{
    public Task<SendEmailResponse> SendAsync(SendEmailRequest request, CancellationToken cancellationToken = default);
    public Task<EmailStatusDto[]> GetStatusAsync(IReadOnlyCollection<string> emailIds, CancellationToken cancellationToken = default);
}


/// <summary>
/// The codes are plain string constants, so they can be compared with the ErrorCode fields of
/// responses and notifications.
/// </summary>
public static class MailSendErrorCodes
{
    public const string NotificationsDisabled = "NotificationsDisabled";
    public const string MailerNotConfigured = "MailerNotConfigured";
    public const string NoRecipients = "NoRecipients";
    public const string SendFailed = "SendFailed";
}
