/*
 * Registers the interoperability application services in the dependency injection container. It
 * returns the same collection so that calls can be chained.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Interoperability.App.FrontendLogger.Services;

namespace Tallarel.nVisionDotNet.Interoperability.App.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddInteroperabilityApplicationServices(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        // Passes this type so that the common registration works against the assembly that
        // contains it.
        services.AddCommonApplicationServicesFromAssemblyContaining(typeof(ServiceCollectionExtensions));

        // The logging service is scoped, so one instance is shared per scope. The authentication
        // and user services are transient, so a new instance is created on every resolution.
        services.AddScoped<FrontendLoggingService>();
        services.AddTransient<Authentication.Services.IAuthenticationService, Authentication.Services.AuthenticationService>();
        services.AddTransient<Users.Services.IUserService, Users.Services.UserService>();

        return services;
    }
}
