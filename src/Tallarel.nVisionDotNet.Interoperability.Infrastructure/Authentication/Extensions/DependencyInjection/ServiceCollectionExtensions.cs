/*
 * Sets CustomAuthenticationHandler as the default authentication scheme, named "Bearer". Also
 * registers DeviceAccessAuthorizationHandler as a scoped authorization handler.
 */
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authorization.Devices;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authentication.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddAuthenticationAndConfigure(this IServiceCollection services)
        {
            // Passing "Bearer" to AddAuthentication makes this scheme the default, so requests run
            // through CustomAuthenticationHandler.
            services.AddAuthentication("Bearer")
                    .AddScheme<AuthenticationSchemeOptions, CustomAuthenticationHandler>("Bearer", null);

            services.AddScoped<IAuthorizationHandler, DeviceAccessAuthorizationHandler>();
            return services;
        }
    }
}
