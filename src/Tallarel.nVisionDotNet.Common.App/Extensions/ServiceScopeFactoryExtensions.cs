using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

/// <summary>
/// Extension methods for <see cref="IServiceScopeFactory"/> that create scopes pre-populated with a call context.
/// </summary>
public static class ServiceScopeFactoryExtensions
{
    /// <summary>
    /// Creates a service scope and initializes its <see cref="CallContext"/> from the given source.
    /// </summary>
    /// <param name="serviceScopeFactory">The service scope factory.</param>
    /// <param name="callContext">The call context whose fields are copied into the new scope's <see cref="CallContext"/>.</param>
    /// <returns>The created <see cref="IServiceScope"/>.</returns>
    public static IServiceScope CreateScopeWithCallContext(this IServiceScopeFactory serviceScopeFactory,
        CallContext callContext)
    {
        var scope = serviceScopeFactory.CreateScope();
        // The context is copied into the scope's own CallContext before any other service is
        // resolved from the scope, so services created there see the caller's values.
        scope.ServiceProvider.GetRequiredService<CallContext>().InitializeFrom(callContext);
        return scope;
    }

    /// <summary>
    /// Asynchronously creates a service scope and initializes its <see cref="CallContext"/> from the given source.
    /// </summary>
    /// <param name="serviceScopeFactory">The service scope factory.</param>
    /// <param name="callContext">The call context whose fields are copied into the new scope's <see cref="CallContext"/>.</param>
    /// <returns>The created <see cref="AsyncServiceScope"/>.</returns>
    public static AsyncServiceScope CreateAsyncScopeWithCallContext(this IServiceScopeFactory serviceScopeFactory,
        CallContext callContext)
    {
        var scope = ServiceProviderServiceExtensions.CreateAsyncScope(serviceScopeFactory);
        // Same copy as the synchronous version, done before the scope is handed out.
        scope.ServiceProvider.GetRequiredService<CallContext>().InitializeFrom(callContext);
        return scope;
    }
}
