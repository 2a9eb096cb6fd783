/*
 * Adds the fixed-assets application layer to dependency injection: the mapping service and the
 * common application services found in this assembly.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.FixedAssets.App.Mapping;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.FixedAssets.App.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddFixedAssetsApplicationServices(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        // Scoped gives one mapping service instance per scope.
        services
            .AddScoped<IFixedAssetMappingService, FixedAssetMappingService>()
            .AddCommonApplicationServicesFromAssemblyContaining(typeof(ServiceCollectionExtensions));

        return services;
    }
}
