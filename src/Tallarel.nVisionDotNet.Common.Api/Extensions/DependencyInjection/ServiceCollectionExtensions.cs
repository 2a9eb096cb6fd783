/*
 * Registers the application's services around a module provider. AddModuleProvider must run first,
 * because the other module-aware methods find the provider by scanning the collection for the
 * instance it registered. Module services are registered in dependency order, while authorization
 * and Swagger setup visit modules in provider order. The remaining helpers set up CORS,
 * localization, the call-context middleware and SignalR.
 */
using System.Security.Claims;
using System.Text.Json.Serialization;
using Tallarel.nVisionDotNet.Common.Api.Localizations;
using Tallarel.nVisionDotNet.Common.Api.Middlewares;
using Tallarel.nVisionDotNet.Common.Api.Modules;
using Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;
using Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.App.Modules;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using SignalRSwaggerGen;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Common.Api.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddModuleProvider(this IServiceCollection services,
        IConfiguration configuration, IHostEnvironment environment)
    {
        var currentService = environment.ApplicationName;
        var moduleProvider = ModuleLoader.CreateModuleProvider(configuration, currentService);
        // The one instance is registered under its concrete type and as IModuleInfoProvider, so
        // both resolve to the same object; GetModuleProvider below finds it through this
        // descriptor's ImplementationInstance.
        services.AddSingleton(moduleProvider);
        services.AddSingleton<IModuleInfoProvider>(moduleProvider);

        // MVC reuses an ApplicationPartManager instance already in the collection, so registering
        // this before controllers are added makes MVC use the module-aware parts.
        var partManager = new CustomApplicationPartManager(moduleProvider);
        partManager.PopulateDefaultParts(currentService);
        services.AddSingleton<ApplicationPartManager>(partManager);

        return services;
    }

    public static IServiceCollection AddCommonServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddStartupServices(configuration);
        services.AddCommonApplicationServices(configuration);
        services.AddCommonInfrastructureServices(configuration);

        return services;
    }

    public static IServiceCollection AddModuleServices(this IServiceCollection services, IConfiguration configuration)
    {
        // Modules with no declared dependencies come first and each dependent module follows the
        // modules it names, so a module's registrations can build on its dependencies'; a cycle or
        // unknown dependency throws here.
        var orderedModules = services.GetModuleProvider().Modules.OrderByDependencies();
        foreach (var module in orderedModules)
        {
            module.RegisterServices(services, configuration);
        }

        return services;
    }

    public static IServiceCollection AddAuthorizationAndConfigure(this IServiceCollection services)
    {
        var modules = services.GetModuleProvider().Modules;
        services.AddAuthorizationAndConfigure(options =>
        {
            // Every module receives the same options object, in provider order rather than
            // dependency order.
            foreach (var module in modules)
            {
                module.ConfigureAuthorization(options);
            }
        });

        return services;
    }

    public static IServiceCollection AddSwaggerAndConfigure(this IServiceCollection services)
    {
        var modules = services.GetModuleProvider().Modules;
        services.AddSwaggerAndConfigure(options =>
        {
            foreach (var module in modules)
            {
                // The document name equals the module name, which UseSwaggerAndConfigure reuses to
                // build each UI URL, so module names must be unique.
                options.SwaggerDoc(module.Name, new Microsoft.OpenApi.OpenApiInfo { Title = module.Name, Version = "v1" });
                module.ConfigureSwagger(options);

                // A SignalR generator is added per module, scanning only that module's API
                // assemblies and showing hubs only in its own document.
                options.AddSignalRSwaggerGen(signalROptions =>
                {
                    signalROptions.DisplayInDocument(module.Name);
                    signalROptions.ScanAssemblies(module.ApiAssemblies);
                    // Fully qualified because a class of the same name exists in this namespace;
                    // using it keeps documented hub routes equal to those mapped by
                    // MapHubWithPath.
                    signalROptions.HubPathFunc = Tallarel.nVisionDotNet.Common.Api.Extensions.EndpointRouteBuilderExtensions.HubPathFunc;
                    signalROptions.AddOperationFilter(new HubDefaultResponseOperationFilter());
                });
            }
        });

        return services;
    }

    public static IServiceCollection AddCorsAndConfigure(this IServiceCollection services)
    {
        return services.AddCors(options =>
        {
            options.AddDefaultPolicy(builder =>
            {
                builder.AllowAnyOrigin().AllowAnyMethod().AllowAnyHeader();
            });
        });
    }

    public static IServiceCollection AddLocalizationAndConfigure(this IServiceCollection services)
    {
        services.AddLocalization();

        services.Configure<Microsoft.AspNetCore.Builder.RequestLocalizationOptions>(options =>
        {
            options.SupportedCultures = CultureHelper.SupportedCultureInfos;
            options.SupportedUICultures = CultureHelper.SupportedCultureInfos;
            // The resolved culture is also echoed in the Content-Language response header.
            options.ApplyCurrentCultureToResponseHeaders = true;
            // The existing providers are replaced by a decorated list so that short culture codes
            // are accepted.
            options.RequestCultureProviders = options.RequestCultureProviders.DecorateToSupportShortCultureCodes();
        });

        return services;
    }

    public static IServiceCollection AddCallContextMiddleware(this IServiceCollection services)
    {
        return services.AddTransient<CallContextMiddleware>();
    }

    /// <summary>
    /// Adds SignalR with JSON protocol and API Swagger Gen support to the services.
    /// </summary>
    /// <param name="services">The <see cref="IServiceCollection"/> to pass the global hub options to.</param>
    /// <returns>The <see cref="IServiceCollection"/> so that additional calls can be chained.</returns>
    public static IServiceCollection AddSignalRServices(this IServiceCollection services)
    {
        // Enums in hub payloads are written as names rather than numbers, and names are accepted
        // on read.
        services.AddSignalR().AddJsonProtocol(options => { options.PayloadSerializerOptions.Converters.Add(new JsonStringEnumConverter()); });

        return services;
    }
    internal static ModuleProvider GetModuleProvider(this IServiceCollection services)
    {
        // Works before the container is built: the last ModuleProvider descriptor wins, and only
        // an instance registration counts, so a factory or type registration also leads to the
        // exception.
        var serviceDescriptor = services.LastOrDefault(x => x.ServiceType == typeof(ModuleProvider));
        var moduleProvider = serviceDescriptor?.ImplementationInstance as ModuleProvider;
        return moduleProvider ?? throw new InvalidOperationException($"{nameof(ModuleProvider)} is not registered. Please call {nameof(AddModuleProvider)} before attempting to add and configure module services.");
    }
}
