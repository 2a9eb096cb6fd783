/*
 * Hands IRemoteAccessConnector and its JSON-RPC implementation, RemoteAccessJsonRpcConnector, to
 * the shared AddJsonRpcConnector registration helper through one extension method on
 * IServiceCollection.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Abstractions.RemoteAccess;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddRemoteAccessNVisionProxyServices(this IServiceCollection services)
    {
        services.AddJsonRpcConnector<IRemoteAccessConnector, RemoteAccessJsonRpcConnector>();
        // Returns the same collection so that further registrations can be chained.
        return services;
    }
}
