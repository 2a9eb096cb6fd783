using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;

namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Mail;

/// <summary>
/// The nVision server's "mail" endpoint: it sends an e-mail (or queues it and reports the result
/// later through IEmailResultNotificationService) and tells the status of queued ones.
/// </summary>
public interface IMailServerProxy : IDisposable
{
    Task<SendEmailResponse> Send(SendEmailRequest request, CancellationToken cancellationToken = default);
    Task<EmailStatusDto[]> GetStatus(IReadOnlyCollection<string> emailIds, CancellationToken cancellationToken = default);
}
