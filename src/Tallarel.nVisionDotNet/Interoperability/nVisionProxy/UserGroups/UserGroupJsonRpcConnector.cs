/*
 * Gives access to the remote user-group server over JSON-RPC at the relative URI "groups", through
 * the IUserGroupConnector interface. Each public method awaits the base class's GetProxyAsync and
 * passes the call to the proxy with the caller's cancellation token. The remote result comes back
 * unchanged. The class also registers IUserGroupNotificationService as a local RPC target, wrapped
 * in a service-scope decorator built from the injected service provider.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Abstractions.UserGroups.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Tallarel.nVisionDotNet.Interoperability.nVisionProxy.UserGroups;

public sealed class UserGroupJsonRpcConnector : JsonRpcConnector<IUserGroupServerProxy>, IUserGroupConnector
{
    /// <summary>
    /// This constant is passed to the base constructor, so it fixes the endpoint path that the
    /// connector uses.
    /// </summary>
    public const string ConnectorRelativeUri = "groups";
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// The property is expression-bodied, so each read builds a new collection and a new decorator.
    /// It relies on _serviceProvider already being set when it is read.
    /// </summary>
    protected override IReadOnlyCollection<JsonRpcConnector<IUserGroupServerProxy>.LocalRpcTarget> LocalRpcTargets => [new(ServiceScopeWrappedDecorator<IUserGroupNotificationService, IUserGroupNotificationService>.Create(_serviceProvider))];

    public UserGroupJsonRpcConnector(
        IOptions<JsonRpcSettings> settings,
        ILogger<UserGroupJsonRpcConnector> logger,
        IServiceProvider serviceProvider) : base(ConnectorRelativeUri, settings, logger)
    {
        _serviceProvider = serviceProvider;
    }

    public async Task<RemoteUserGroup> GetUserGroupByIdAsync(int id, CancellationToken cancellationToken = default)
    {
        // The proxy is fetched again on every call and is not cached in this class, so any
        // connection handling stays with the base class.
        var proxy = await GetProxyAsync();
        return await proxy.GetGroupById(id, cancellationToken);
    }

    public async Task<UserGroupListResult> GetUserGroupsAsync(CancellationToken cancellationToken = default)
    {
        // A list call takes no filter or paging arguments here, so whatever the server returns is
        // passed through as it is.
        var proxy = await GetProxyAsync();
        return await proxy.GetGroups(cancellationToken);
    }
}
