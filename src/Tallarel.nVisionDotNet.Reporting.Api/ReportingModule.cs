/*
 * Describes the reporting module to the host's module system. It gives the module's name, the
 * assemblies that contribute API types, the modules it depends on, and hooks for services,
 * middleware, authorization policies and Swagger. Each hook only forwards to extension methods
 * from the reporting app, infrastructure, proxy and DevExpress layers.
 */
using System.Reflection;
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Tallarel.nVisionDotNet.Reporting.Api.Swagger.SchemaFilters;
using Tallarel.nVisionDotNet.Reporting.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Reporting.DevExpress.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.Authorization.Extensions;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Reporting.nVisionProxy.Extensions.DependencyInjection;
using DevExpress.AspNetCore;
using DevExpress.AspNetCore.Reporting;
using DevExpress.Web.Internal;
using DevExpress.Web.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Reporting.Api;

public sealed class ReportingModule : IDependentModule
{
    public string Name => "Reporting";
    
    /// <summary>
    /// Besides this assembly, this lists the assemblies of several DevExpress reporting and web
    /// types. Each type named here is used only to locate its assembly.
    /// </summary>
    public IReadOnlyCollection<Assembly> ApiAssemblies =>
    [
        typeof(ReportingModule).Assembly,
        typeof(DevExpress.Controllers.ReportDesignerController).Assembly,
        typeof(global::DevExpress.AspNetCore.ApplicationBuilderExtensions).Assembly,
        typeof(ResourceManager).Assembly,
        typeof(ReportingSettings).Assembly,
        typeof(FontProviderSubscriber).Assembly
    ];

    /// <summary>
    /// Other modules are referred to by name only, so these strings must match the names those
    /// modules report.
    /// </summary>
    public IReadOnlyCollection<string> ModuleDependencies => ["Interoperability", "Scheduling"];
    
    public void RegisterServices(IServiceCollection services, IConfiguration configuration)
    {
        // The app, infrastructure and proxy registrations are chained on the same collection, each
        // extension returning the services for the next call.
        services
            .AddReportingAppServices(configuration)
            .AddReportingInfrastructureServices(configuration)
            .AddReportingNVisionProxyServices();

        // DevExpress reporting services are registered with the configuration separately from the
        // chained calls above.
        services.AddReporting(configuration);
    }
    
    public void ConfigureApplication(IApplicationBuilder builder) => builder.UseReporting();

    public void ConfigureAuthorization(AuthorizationOptions options) => options.ConfigureAuthorization();

    public void ConfigureSwagger(SwaggerGenOptions options)
    {
        // Adds the filter that documents EventLogDto.Data as a union of domain event schemas.
        options.SchemaFilter<DomainEventDtoSchemaFilter>();
    }
}
