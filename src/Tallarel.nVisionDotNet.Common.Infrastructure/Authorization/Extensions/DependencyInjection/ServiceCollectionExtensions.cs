/*
 * Adds authorization with the common mode policies first and then applies the caller's delegate,
 * so the caller's configuration runs after those policies exist.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddAuthorizationAndConfigure(
        this IServiceCollection services,
        Action<AuthorizationOptions> options)
    {
        services.AddAuthorization(o =>
        {
            o.ConfigureCommonAuthorization();
        });

        // Each AddAuthorization delegate is registered as an options configuration, and they run
        // in registration order.
        return services.AddAuthorization(options);
    }
}
