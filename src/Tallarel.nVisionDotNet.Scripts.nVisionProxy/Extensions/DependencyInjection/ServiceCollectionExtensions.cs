using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Scripts.nVisionProxy.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Scripts.nVisionProxy.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the script execution connector, which also listens for the server's run
    /// notifications.
    /// </summary>
    public static IServiceCollection AddScriptsNVisionProxyServices(this IServiceCollection services)
    {
        services.AddJsonRpcConnector<IScriptExecutionConnector, ScriptExecutionJsonRpcConnector>();
        return services;
    }
}
