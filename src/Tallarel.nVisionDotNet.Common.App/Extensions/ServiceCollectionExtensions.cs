using Tallarel.nVisionDotNet.Common.App.Decorators;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

/// <summary>
/// Extension methods for registering services in the DI container with module-aware keying by assembly markers.
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers a transient service for a module determined by the implementation type.
    /// </summary>
    /// <typeparam name="TService">The service interface type.</typeparam>
    /// <typeparam name="TImplementation">The implementation type (also used to resolve the module owner).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddTransientForModule<TService, TImplementation>(
        this IServiceCollection services)
        where TService : class
        where TImplementation : class, TService
    {
        // The implementation type also serves as the assembly marker, so the service is keyed by
        // the module owning that implementation.
        return services.AddTransientForModule<TService, TImplementation, TImplementation>();
    }

    /// <summary>
    /// Registers a transient service for a module determined by the specified assembly marker type.
    /// </summary>
    /// <typeparam name="TService">The service interface type.</typeparam>
    /// <typeparam name="TImplementation">The implementation type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type from the target assembly (used for module keying).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddTransientForModule<TService, TImplementation, TAssemblyMarkerType>(
        this IServiceCollection services)
        where TService : class
        where TImplementation : class, TService
    {
        // The key is the module name, so each module can register its own implementation of the
        // same service and resolve it by that name.
        return services.AddKeyedTransient<TService, TImplementation>(
                    ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>());
    }

    /// <summary>
    /// Registers a transient service with a custom factory for a module determined by the specified assembly marker type.
    /// </summary>
    /// <typeparam name="TService">The service interface/abstract type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type from the target assembly (used for module keying).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <param name="implementationFactory">Factory that creates the implementation instance. Receives the service provider and the service key.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddTransientForModule<TService, TAssemblyMarkerType>(
        this IServiceCollection services,
        Func<IServiceProvider, object, TService> implementationFactory)
        where TService : class
    {
        // The factory receives the module name as its service key argument.
        return services.AddKeyedTransient(
                    ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>(),
                    implementationFactory);
    }

    /// <summary>
    /// Registers a scoped service for a module determined by the implementation type.
    /// </summary>
    /// <typeparam name="TService">The service interface type.</typeparam>
    /// <typeparam name="TImplementation">The implementation type (also used to resolve the module owner).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddScopedForModule<TService, TImplementation>(
        this IServiceCollection services)
        where TService : class
        where TImplementation : class, TService
    {
        // The implementation type also serves as the assembly marker for the module key.
        return services.AddScopedForModule<TService, TImplementation, TImplementation>();
    }

    /// <summary>
    /// Registers a scoped service for a module determined by the specified assembly marker type.
    /// </summary>
    /// <typeparam name="TService">The service interface type.</typeparam>
    /// <typeparam name="TImplementation">The implementation type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type from the target assembly (used for module keying).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddScopedForModule<TService, TImplementation, TAssemblyMarkerType>(
        this IServiceCollection services)
        where TService : class
        where TImplementation : class, TService
    {
        // Keyed by the owning module's name so modules do not overwrite each other's scoped
        // registrations.
        return services.AddKeyedScoped<TService, TImplementation>(
                    ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>());
    }

    /// <summary>
    /// Registers a scoped service with a custom factory for a module determined by the specified assembly marker type.
    /// </summary>
    /// <typeparam name="TService">The service interface/abstract type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type from the target assembly (used for module keying).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <param name="implementationFactory">Factory that creates the implementation instance. Receives the service provider and the service key.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddScopedForModule<TService, TAssemblyMarkerType>(
        this IServiceCollection services,
        Func<IServiceProvider, object, TService> implementationFactory)
        where TService : class
    {
        // The factory receives the module name as its service key argument.
        return services.AddKeyedScoped(
                    ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>(),
                    implementationFactory);
    }

    /// <summary>
    /// Registers a singleton service for a module determined by the implementation type.
    /// </summary>
    /// <typeparam name="TService">The service interface type.</typeparam>
    /// <typeparam name="TImplementation">The implementation type (also used to resolve the module owner).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddSingletonForModule<TService, TImplementation>(
        this IServiceCollection services)
        where TService : class
        where TImplementation : class, TService
    {
        // The implementation type also serves as the assembly marker for the module key.
        return services.AddSingletonForModule<TService, TImplementation, TImplementation>();
    }

    /// <summary>
    /// Registers a singleton service for a module determined by the specified assembly marker type.
    /// </summary>
    /// <typeparam name="TService">The service interface type.</typeparam>
    /// <typeparam name="TImplementation">The implementation type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type from the target assembly (used for module keying).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddSingletonForModule<TService, TImplementation, TAssemblyMarkerType>(
        this IServiceCollection services)
        where TService : class
        where TImplementation : class, TService
    {
        // Keyed by the owning module's name; each module gets its own singleton instance.
        return services.AddKeyedSingleton<TService, TImplementation>(
                    ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>());
    }

    /// <summary>
    /// Registers a singleton service with a custom factory for a module determined by the specified assembly marker type.
    /// </summary>
    /// <typeparam name="TService">The service interface/abstract type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type from the target assembly (used for module keying).</typeparam>
    /// <param name="services">The service collection.</param>
    /// <param name="implementationFactory">Factory that creates the implementation instance. Receives the service provider and the service key.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddSingletonForModule<TService, TAssemblyMarkerType>(
        this IServiceCollection services,
        Func<IServiceProvider, object, TService> implementationFactory)
        where TService : class
    {
        // The factory receives the module name as its service key argument.
        return services.AddKeyedSingleton(
                    ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>(),
                    implementationFactory);
    }

    /// <summary>
    /// Registers a scoped implementation along with a transient service registration that wraps the implementation with
    /// <see cref="ServiceScopeWrappedDecorator{TInterface,TImplementation}"/>, so resolving the decorator entry yields a
    /// decorator while the class itself remains a scoped service.
    /// </summary>
    /// <typeparam name="TInterface">The service interface/abstract type.</typeparam>
    /// <typeparam name="TImplementation">The concrete implementation type.</typeparam>
    /// <param name="services">The service collection.</param>
    /// <returns>The same <see cref="IServiceCollection"/> for chaining.</returns>
    public static IServiceCollection AddScopedWithServiceScopeWrappedDecorator<TInterface, TImplementation>(
        this IServiceCollection services)
        where TInterface : class
        where TImplementation : class, TInterface
    {
        // The concrete class is registered under its own type so the decorator can resolve it; the
        // interface registration resolves to the decorator instead.
        services.AddScoped<TImplementation>();
        services.AddTransient<TInterface>(ServiceScopeWrappedDecorator<TInterface, TImplementation>.Create);
        return services;
    }

    /// <summary>
    /// Registers <typeparamref name="TNVisionImpl"/> as the scoped implementation of <typeparamref name="TInterface"/>;
    /// <typeparamref name="TConnectProImpl"/> is not registered.
    /// </summary>
    public static IServiceCollection AddScopedConditional<TInterface, TNVisionImpl, TConnectProImpl>(
        this IServiceCollection services)
        where TInterface : class
        where TNVisionImpl : class, TInterface
        where TConnectProImpl : class, TInterface
    {
        // The third type parameter only constrains callers and takes no part in the registration.
        services.AddScoped<TInterface, TNVisionImpl>();
        return services;
    }
}
