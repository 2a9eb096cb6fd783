/*
 * Wires up the shared application services: context objects, Mapster mapping and e-mail templates.
 * Per-assembly scanning registers Mapster registers, FluentValidation validators, MediatR handlers
 * and async domain-event handlers. AddCommonApplicationServices must run before any scan, because
 * ScanForMapsterRegisters looks up the TypeAdapterConfig it registers and throws if none is found.
 * Assemblies already scanned are remembered as singleton ScannedAssembly markers inside the
 * service collection itself.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.App.Mapster;
using Tallarel.nVisionDotNet.Common.App.Messaging.GenericHandlers;
using Tallarel.nVisionDotNet.Common.App.Settings;
using Tallarel.nVisionDotNet.Common.App.Templates;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using FluentValidation;
using Mapster;
using MapsterMapper;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;

public static partial class ServiceCollectionExtensions
{
    public static IServiceCollection AddCommonApplicationServices(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        services.Configure<HostSettings>(configuration.GetSection(nameof(HostSettings)));

        // Scoped, so each scope starts with its own empty CallContext.
        services.AddScoped(_ => CallContext.CreateEmpty());
        // One ApplicationContext is created at registration time and shared by the whole
        // container.
        services.AddSingleton(ApplicationContext.CreateNew());
        services.AddTransient<IMapper, ServiceMapper>();
        // The config is registered as an instance, so GetTypeAdapterConfig can reach it through
        // ImplementationInstance before the provider is built.
        services.AddSingleton(TypeAdapterConfigFactory.Create());
        services.AddSingleton(typeof(IEmailTemplateRenderer<>), typeof(EmailTemplateRenderer<>));

        return services;
    }

    public static IServiceCollection AddCommonApplicationServicesFromAssemblyContaining(this IServiceCollection services, Type type)
    {
        services.AddCommonApplicationServicesFromAssemblies(type.Assembly);
        return services;
    }

    public static IServiceCollection AddCommonApplicationServicesFromAssemblies(
        this IServiceCollection services,
        params Assembly[] assemblies)
    {
        // The modules may share one assembly: each assembly is scanned once, or every handler in
        // it would be registered (and invoked) once per module.
        assemblies = assemblies.Where(a => !services.Any(x => x.ImplementationInstance is ScannedAssembly s && s.Assembly == a)).ToArray();
        // If every given assembly was scanned before, no scanner runs at all.
        if (assemblies.Length == 0) return services;
        // The markers are recorded before scanning, and the filter above matches them by their
        // Assembly property.
        foreach (var assembly in assemblies) services.AddSingleton(new ScannedAssembly(assembly));

        services.ScanForMapsterRegisters(assemblies);
        services.AddValidatorsFromAssemblies(assemblies);
        services.AddMediatR(x => x.RegisterServicesFromAssemblies(assemblies));
        services.AddAsyncDomainEventHandlerFromAssemblies(assemblies);

        return services;
    }

    private sealed record ScannedAssembly(Assembly Assembly);

    public static IServiceCollection AddCallContextAccessor(this IServiceCollection services)
    {
        services.TryAddSingleton<ICallContextAccessor, CallContextAccessor>();
        return services;
    }
}

public static partial class ServiceCollectionExtensions
{
    public static IServiceCollection ScanForMapsterRegisters(this IServiceCollection services, params Assembly[] assemblies)
    {
        // Scans into the same config instance that the container hands out, so the registers found
        // here are added to it.
        var typeAdapterConfiguration = services.GetTypeAdapterConfig();
        typeAdapterConfiguration.Scan(assemblies);
        return services;
    }

    internal static TypeAdapterConfig GetTypeAdapterConfig(this IServiceCollection services)
    {
        // LastOrDefault takes the most recent TypeAdapterConfig registration. A registration made
        // by factory or by type has no ImplementationInstance, so it also ends in the exception.
        return (TypeAdapterConfig)(services.LastOrDefault(x => x.ServiceType == typeof(TypeAdapterConfig))?.ImplementationInstance
            ?? throw new InvalidOperationException("TypeAdapterConfig is not registered. Please register TypeAdapterConfig before adding assembly to scan."));
    }
}
