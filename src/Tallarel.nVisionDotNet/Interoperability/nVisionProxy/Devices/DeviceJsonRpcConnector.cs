/*
 * Configures a sealed JSON-RPC connector for device calls at the relative URI "devices". It
 * exposes the device notification service as a local target and gives the facade typed server
 * proxies.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Devices;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using StreamJsonRpc;

using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Devices;

public sealed class DeviceJsonRpcConnector : JsonRpcConnector<IDeviceServerProxy>
{
    public const string    ConnectorRelativeUri = "devices";
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// A fresh array is built on every read; the decorator is created from the stored provider at
    /// that point, not in the constructor.
    /// </summary>
    protected override IReadOnlyCollection<LocalRpcTarget> LocalRpcTargets => new[]
    {
        new LocalRpcTarget(ServiceScopeWrappedDecorator<IDeviceNotificationService, IDeviceNotificationService>.Create(_serviceProvider))
    };

    public DeviceJsonRpcConnector(IOptions<JsonRpcSettings> settings, ILogger<DeviceJsonRpcConnector> logger, IServiceProvider serviceProvider)
        : base(ConnectorRelativeUri, settings, logger)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Internal wrapper over the base proxy getter.
    /// </summary>
    internal Task<IDeviceServerProxy> GetServerProxyAsync()
    => base.GetProxyAsync();
}
