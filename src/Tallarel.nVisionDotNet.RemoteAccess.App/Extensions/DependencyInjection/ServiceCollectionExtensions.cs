using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.RemoteAccess.App.Extensions.DependencyInjection;

/// <summary>
/// Registers the remote access application layer with the dependency injection container.
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Adds remote access-related application services to the specified service collection.
    /// </summary>
    /// <param name="services">The service collection to which the remote access services will be added.</param>
    /// <param name="configuration">The configuration object used to configure application services. Cannot be null.</param>
    /// <returns>The same service collection instance with remote access application services registered.</returns>
    public static IServiceCollection AddRemoteAccessAppServices(this IServiceCollection services, IConfiguration configuration)
    {
        // Scans this assembly, so handlers, validators and mapping configs found here are
        // registered without listing each one. The configuration argument is not used.
        services.AddCommonApplicationServicesFromAssemblyContaining(typeof(ServiceCollectionExtensions));
        return services;
    }
}
