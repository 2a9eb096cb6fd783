using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

/// <summary>
/// Extension methods for <see cref="IServiceProvider"/>: call-context scoping and module-aware service resolution.
/// </summary>
public static class ServiceProviderExtensions
{
    /// <summary>
    /// Creates a new service scope and copies the call context fields from <paramref name="callContext"/> into it.
    /// </summary>
    /// <param name="serviceProvider">The root service provider.</param>
    /// <param name="callContext">The call context to propagate to the new scope.</param>
    /// <returns>The new <see cref="IServiceScope"/> with the call context populated.</returns>
    public static IServiceScope CreateScopeWithCallContext(this IServiceProvider serviceProvider,
        CallContext callContext)
    {
        // Resolves the scope factory from the given provider and delegates, so both entry points
        // copy the context the same way.
        return serviceProvider.GetRequiredService<IServiceScopeFactory>().CreateScopeWithCallContext(callContext);
    }

    /// <summary>
    /// Asynchronously creates a new service scope and copies the call context fields from <paramref name="callContext"/> into it.
    /// </summary>
    /// <param name="serviceProvider">The root service provider.</param>
    /// <param name="callContext">The call context to propagate to the new scope.</param>
    /// <returns>The new <see cref="AsyncServiceScope"/> with the call context populated.</returns>
    public static AsyncServiceScope CreateAsyncScopeWithCallContext(this IServiceProvider serviceProvider,
        CallContext callContext)
    {
        // Returns an async scope so callers can dispose it with await using.
        return serviceProvider.GetRequiredService<IServiceScopeFactory>().CreateAsyncScopeWithCallContext(callContext);
    }

    /// <summary>
    /// Optionally resolves a service keyed by the module owning the specified assembly.
    /// </summary>
    /// <typeparam name="T">The service type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type in the module assembly; used to resolve the module name.</typeparam>
    /// <param name="serviceProvider">The service provider.</param>
    /// <returns>The service instance or <see langword="null"/> if not found.</returns>
    public static T? GetServiceForModule<T, TAssemblyMarkerType>(this IServiceProvider serviceProvider)
    {
        // Returns null rather than throwing when the module has no registration for T.
        return serviceProvider.GetKeyedService<T>(ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>());
    }

    /// <summary>
    /// Resolves a required service keyed by the module owning the specified assembly.
    /// </summary>
    /// <typeparam name="T">The service type.</typeparam>
    /// <typeparam name="TAssemblyMarkerType">Any type in the module assembly; used to resolve the module name.</typeparam>
    /// <param name="serviceProvider">The service provider.</param>
    /// <returns>The service instance.</returns>
    /// <exception cref="InvalidOperationException">Thrown when the keyed service is not registered.</exception>
    public static T GetRequiredServiceForModule<T, TAssemblyMarkerType>(this IServiceProvider serviceProvider)
    {
        // Fails when no registration exists under this module's name, even if an unkeyed one
        // exists.
        return serviceProvider.GetRequiredKeyedService<T>(
            ModuleNameProvider.GetNameOfModuleOwning<TAssemblyMarkerType>());
    }
}
