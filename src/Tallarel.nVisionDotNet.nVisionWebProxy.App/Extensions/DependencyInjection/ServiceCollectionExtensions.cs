/*
 * Registers the web proxy application layer in a service collection and returns the same
 * collection so that calls can be chained.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.nVisionWebProxy.App.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.nVisionWebProxy.App.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddNVisionWebProxyAppServices(this IServiceCollection services)
    {
        // Scans this assembly for the common application services, then registers UserService as
        // transient, so each resolution gets a new instance.
        services.AddCommonApplicationServicesFromAssemblyContaining(typeof(ServiceCollectionExtensions));
        services.AddTransient<IUserService, UserService>();
        return services;
    }
}
