/*
 * Configures a JSON-RPC connector for department calls at the relative URI "departments". It
 * exposes the department notification service as a local target and hands typed server proxies to
 * the facade.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.Departments;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using StreamJsonRpc;
using System.Collections.Generic;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Departments;

public class DepartmentJsonRpcConnector : JsonRpcConnector<IDepartmentServerProxy>
{
    public const string    ConnectorRelativeUri = "departments";
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Builds a new array on each access; the notification service goes through the decorator with
    /// the stored provider rather than being injected here.
    /// </summary>
    protected override IReadOnlyCollection<LocalRpcTarget> LocalRpcTargets => new[]
    {
        new LocalRpcTarget(ServiceScopeWrappedDecorator<IDepartmentNotificationService, IDepartmentNotificationService>.Create(_serviceProvider))
    };

    public DepartmentJsonRpcConnector(IOptions<JsonRpcSettings> settings, ILogger<DepartmentJsonRpcConnector> logger, IServiceProvider serviceProvider)
        : base(ConnectorRelativeUri, settings, logger)
    {
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Internal, so only this assembly obtains proxies this way; it defers entirely to the base
    /// class.
    /// </summary>
    internal Task<IDepartmentServerProxy> GetServerProxyAsync()
    => base.GetProxyAsync();
}
