/*
 * Lets Reporting send e-mails and poll their status through the server's "mail" endpoint.
 * SendAsync and GetStatusAsync each await the base class's proxy and forward to the matching
 * IMailServerProxy method. The injected service provider is kept only to build the local target
 * through which the server calls IEmailResultNotificationService on this side.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Abstractions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Reporting.nVisionProxy.Mail;

/// <summary>
/// Client of the nVision server's "mail" JSON-RPC endpoint, which delivers Reporting's e-mails; the
/// same connection receives the results of queued e-mails.
/// </summary>
public sealed class MailJsonRpcConnector : JsonRpcConnector<IMailServerProxy>, IMailServerConnector
{
    public const string ConnectorRelativeUri = "mail";
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Evaluated on every read, building a new decorator each time.
    /// </summary>
    protected override IReadOnlyCollection<LocalRpcTarget> LocalRpcTargets =>
        [new(ServiceScopeWrappedDecorator<IEmailResultNotificationService, IEmailResultNotificationService>.Create(_serviceProvider))];

    public MailJsonRpcConnector(
        IOptions<JsonRpcSettings> settings,
        ILogger<MailJsonRpcConnector> logger,
        IServiceProvider serviceProvider) : base(ConnectorRelativeUri, settings, logger)
    {
        _serviceProvider = serviceProvider;
    }

    public async Task<SendEmailResponse> SendAsync(SendEmailRequest request, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        // The token reaches only the remote call, since GetProxyAsync is called without one.
        return await proxy.Send(request, cancellationToken);
    }

    public async Task<EmailStatusDto[]> GetStatusAsync(IReadOnlyCollection<string> emailIds, CancellationToken cancellationToken = default)
    {
        var proxy = await GetProxyAsync();
        return await proxy.GetStatus(emailIds, cancellationToken);
    }
}
