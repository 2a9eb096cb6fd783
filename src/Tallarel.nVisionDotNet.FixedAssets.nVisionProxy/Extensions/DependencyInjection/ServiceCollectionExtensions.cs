using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the fixed asset connector and the notification service it exposes to the server.
    /// </summary>
    public static IServiceCollection AddFixedAssetsNVisionProxyServices(this IServiceCollection services)
    {
        services.AddScoped<IFixedAssetNotificationService, FixedAssetNotificationService>();
        services.AddJsonRpcConnector<IFixedAssetConnector, FixedAssetJsonRpcConnector>();
        return services;
    }
}
