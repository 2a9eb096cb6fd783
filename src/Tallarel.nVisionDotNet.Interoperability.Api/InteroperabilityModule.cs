/*
 * Plugs the Interoperability feature into the host's module system. It names the module, declares
 * that it needs the Scheduling module, points to its own assembly for controllers, and supplies
 * the hooks for service and authorization setup.
 */
using System.Reflection;
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Tallarel.nVisionDotNet.Interoperability.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authorization.Extensions;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Interoperability.Api;

public sealed class InteroperabilityModule : IDependentModule
{
    public string Name => "Interoperability";

    public IReadOnlyCollection<string> ModuleDependencies => ["Scheduling"];

    public IReadOnlyCollection<Assembly> ApiAssemblies =>
    [
        typeof(InteroperabilityModule).Assembly
    ];

    public void RegisterServices(IServiceCollection services, IConfiguration configuration)
    {
        // Application services are added first, then infrastructure services on the same
        // collection the first call returns, and both read the given configuration.
        services.AddInteroperabilityApplicationServices(configuration)
            .AddInteroperabilityInfrastructureServices(configuration);
    }

    public void ConfigureAuthorization(AuthorizationOptions options)
    {
        options.ConfigureAuthorization();
    }
}
