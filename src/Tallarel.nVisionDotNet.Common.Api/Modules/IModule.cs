/*
 * Defines a module: it gives a name, lists its API assemblies and registers services. Its hooks
 * for the application pipeline, endpoints, authorization and Swagger do nothing unless the module
 * overrides them.
 */
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Swashbuckle.AspNetCore.SwaggerGen;
using System.Reflection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.Api.Modules;

public interface IModule
{
    string Name { get; }

    IReadOnlyCollection<Assembly> ApiAssemblies { get; }

    void RegisterServices(
        IServiceCollection services,
        IConfiguration configuration);

    bool IsEnabled(ModuleSettings moduleSettings, IConfiguration configuration)
    {
        var moduleConfiguration = moduleSettings.GetValueOrDefault(Name);
        // The lookup uses Name. A module is off only when Enabled is explicitly false, so a
        // missing entry or a null Enabled both count as enabled.
        return moduleConfiguration?.Enabled != false;
    }

    void ConfigureApplication(IApplicationBuilder builder)
    {
    }

    void ConfigureEndpoints(IEndpointRouteBuilder endpoints)
    {
    }

    void ConfigureAuthorization(AuthorizationOptions options)
    {
    }

    void ConfigureSwagger(SwaggerGenOptions options)
    {
    }
}
