/*
 * Registers the polymorphic JSON serializer services and adds the given assemblies to
 * JsonPolymorphicConfiguration through options. The serializer is built by the factory with its
 * default configuration. On repeated calls, each Configure call still adds its assemblies, while
 * the TryAdd service registrations from the first call are kept.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.App.Json;
using Mapster;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System.Collections.Concurrent;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;

public static partial class ServiceCollectionExtensions
{
    public static IServiceCollection AddJsonPolymorphicSerializer(this IServiceCollection services, params Assembly[] assemblies)
    {
        // The cast selects the IEnumerable overload; without it, the call would bind to this
        // params overload again and recurse.
        return services.AddJsonPolymorphicSerializer((IEnumerable<Assembly>)assemblies);
    }

    public static IServiceCollection AddJsonPolymorphicSerializer(this IServiceCollection services, IEnumerable<Assembly> assemblies)
    {
        services.Configure<JsonPolymorphicConfiguration>(
            options => options.AddAssemblies(assemblies));
        services.TryAddTransient<IJsonPolymorphicSerializer>(
            provider => provider.GetRequiredService<IJsonPolymorphicSerializerFactory>().CreateWithDefaultConfiguration());
        services.TryAddTransient<IJsonPolymorphicSerializerFactory, JsonPolymorphicSerializerFactory>();
        services.TryAddTransient<IJsonPolymorphicSerializerOptionsProvider, JsonPolymorphicSerializerOptionsProvider>();
        services.TryAddTransient<IJsonPolymorphicTypeResolver, JsonPolymorphicTypeResolver>();
        // These two providers are singletons, so one instance is shared by every transient
        // serializer.
        services.TryAddSingleton<IJsonTypeDiscriminatorProvider, JsonTypeDiscriminatorProvider>();
        services.TryAddSingleton<IJsonPolymorphicTypeProvider, JsonPolymorphicTypeProvider>();
        return services;
    }
}
