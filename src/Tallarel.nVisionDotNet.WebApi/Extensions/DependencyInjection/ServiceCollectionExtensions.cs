/*
 * Registers two path-base-aware services, both reading the path base through GetPathBase, which
 * falls back to "/nVision" when the key is absent. The reverse proxy loads its routes from the
 * "ReverseProxy" section and prefixes the path base only on routes that opt in through metadata. A
 * PathBaseStartupFilter singleton is added only when the path base is not blank.
 */
using Tallarel.nVisionDotNet.WebApi.StartupFilters;
using Yarp.ReverseProxy.Transforms;

namespace Tallarel.nVisionDotNet.WebApi.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddReverseProxyAndConfigure(this IServiceCollection services,
                                                                 IConfiguration configuration)
    {
        // Read once and captured by the transform lambda, so every opted-in route gets the same
        // prefix; with the default, a proxied path "/api/x" becomes "/nVision/api/x".
        var pathBase = configuration.GetPathBase();

        services.AddReverseProxy()
                .LoadFromConfig(configuration.GetReverseProxyConfig())
                .AddTransforms(builderContext =>
                               {
                                   // Don't consider requests with "AddPathBasePrefix": "false"
                                   // Interoperation modules without path base
                                   // Delegate requests to Interoperation service
                                   if (builderContext.Route?.Metadata != null &&
                                       builderContext.Route.Metadata.TryGetValue("AddPathBasePrefix", out var addPathBasePrefix) &&
                                       addPathBasePrefix == "true")
                                   {
                                       // The match on "true" is exact and case-sensitive, so
                                       // "True" or a missing key leaves the proxied path
                                       // untouched.
                                       builderContext.AddPathPrefix(pathBase);
                                   }
                               });

        return services;
    }

    public static IServiceCollection AddPathBaseStartupFilter(this IServiceCollection services,
                                                              IConfiguration configuration)
    {
        string pathBase = configuration.GetPathBase();
        // An empty or whitespace value set in configuration is not replaced by the default, and in
        // that case no filter is registered.
        if (!string.IsNullOrWhiteSpace(pathBase))
        {
            services.AddSingleton<IStartupFilter>(new PathBaseStartupFilter(pathBase));
        }

        return services;
    }
}
