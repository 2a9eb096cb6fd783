/*
 * Forwards configuration queries (app configuration, license info, reports settings, console
 * notifications) to a JSON-RPC proxy from the base connector. It can also give the base connector
 * a local target built around IConfigurationNotificationService. The public constructor keeps the
 * service provider, while the factory method uses a private constructor that leaves it null.
 * LocalRpcTargets reads that field: with a provider it yields one wrapped notification service,
 * and without one it yields null. The query methods await GetProxyAsync and then the proxy call,
 * passing the request and token through.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Requests;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Configuration.Models.Responses;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using StreamJsonRpc;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Configuration;

public class ConfigurationJsonRpcConnector
    : JsonRpcConnector<IConfigurationServerProxy>, IConfigurationConnector
{
    public const string ConnectorRelativeUri = "configuration";
    /// <summary>
    /// Null only for instances made by CreateWithoutServer; it decides whether LocalRpcTargets
    /// offers anything.
    /// </summary>
    private readonly IServiceProvider? _serviceProvider;

    public ConfigurationJsonRpcConnector(
        IOptions<JsonRpcSettings> settings,
        ILogger<ConfigurationJsonRpcConnector> logger,
        IServiceProvider serviceProvider)
        : base(ConnectorRelativeUri, settings, logger)
    {
        _serviceProvider = serviceProvider;
    }

    private ConfigurationJsonRpcConnector(
        IOptions<JsonRpcSettings> settings,
        ILogger<ConfigurationJsonRpcConnector> logger)
        : base(ConnectorRelativeUri, settings, logger)
    {
        _serviceProvider = null;
    }

    /// <summary>
    /// Built anew on each read as a one-element collection whose target is the notification
    /// service, wrapped by ServiceScopeWrappedDecorator from the stored provider.
    /// </summary>
    protected override IReadOnlyCollection<LocalRpcTarget>? LocalRpcTargets
    {
        get
        {
            IServiceProvider? serviceProvider = _serviceProvider;
            if (serviceProvider is null)
            {
                return null;
            }

            return
            [
                new LocalRpcTarget(
                    ServiceScopeWrappedDecorator<IConfigurationNotificationService, IConfigurationNotificationService>
                        .Create(serviceProvider))
            ];
        }
    }

    /// <summary>
    /// This is the only way to reach the private constructor. The result has no provider, so its
    /// LocalRpcTargets returns null.
    /// </summary>
    public static ConfigurationJsonRpcConnector CreateWithoutServer(
        IOptions<JsonRpcSettings> settings,
        ILogger<ConfigurationJsonRpcConnector> logger)
    {
        return new ConfigurationJsonRpcConnector(settings, logger);
    }

    public async Task<GetAppConfigurationResponse> GetAppConfigurationAsync(GetAppConfigurationRequest request,
        CancellationToken cancellationToken = default)
    {
        // The token goes only to the remote call, not to GetProxyAsync.
        return await (await GetProxyAsync()).GetAppConfiguration(request, cancellationToken);
    }

    public async Task<LicenseResponse> GetLicenseInfoAsync(CancellationToken cancellationToken = default)
    {
        return await (await GetProxyAsync()).GetLicenseInfo(cancellationToken);
    }

    public async Task<GetReportsSettingsResponse> GetReportsSettingsAsync(
        CancellationToken cancellationToken = default)
    {
        return await (await GetProxyAsync()).GetReportsSettings(cancellationToken);
    }

    public async Task<GetConsoleNotificationsResponse> GetConsoleNotificationsAsync(
        GetConsoleNotificationsRequest request, CancellationToken cancellationToken = default)
    {
        return await (await GetProxyAsync()).GetConsoleNotifications(request, cancellationToken);
    }
}
