using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.App.Decorators;

/// <summary>
/// Provides a decorator pattern that wraps service invocations in a <see cref="IServiceScope"/>.
/// </summary>
/// <remarks>
/// <para>
/// This class uses <see cref="DispatchProxy"/> to intercept method invocations on an interface
/// and execute them within a service scope. The implementation instance is resolved from
/// the scoped service provider for each method call.
/// </para>
/// </remarks>
/// <typeparam name="TInterface">The interface type that will be proxied.</typeparam>
/// <typeparam name="TImplementation">The concrete implementation type that must implement <typeparamref name="TInterface"/>.</typeparam>
public class ServiceScopeWrappedDecorator<TInterface, TImplementation> : DispatchProxy where TImplementation : TInterface
{
    private IServiceProvider? _serviceProvider;
    /// <summary>
    /// Set only by Create. A proxy built any other way throws on its first call.
    /// </summary>
    private IServiceProvider ServiceProvider => _serviceProvider ?? throw new NullReferenceException(nameof(_serviceProvider));

    /// <summary>
    /// Creates a new proxy instance that wraps service method calls in a service scope.
    /// </summary>
    /// <param name="serviceProvider">The service provider used to create scopes and resolve the implementation.</param>
    /// <returns>A proxy instance implementing <typeparamref name="TInterface"/> that will invoke methods within a scoped service provider.</returns>
    public static TInterface Create(IServiceProvider serviceProvider)
    {
        // DispatchProxy requires TInterface to be an interface.
        var decorator = Create<TInterface, ServiceScopeWrappedDecorator<TInterface, TImplementation>>();
        ((decorator as ServiceScopeWrappedDecorator<TInterface, TImplementation>)!)._serviceProvider = serviceProvider;
        return decorator;
    }

    /// <summary>
    /// Invokes the specified method within a service scope.
    /// </summary>
    /// <remarks>
    /// For methods that return a <see cref="Task"/>, the service scope is disposed when the task completes.
    /// For synchronous methods, the scope is disposed immediately after the method returns.
    /// </remarks>
    /// <param name="targetMethod">The method to invoke. Must not be null.</param>
    /// <param name="args">The arguments to pass to the method.</param>
    /// <returns>The result of the method invocation.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="targetMethod"/> is null.</exception>
    protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
    {
        ArgumentNullException.ThrowIfNull(targetMethod);

        // Each call gets a new scope, so scoped dependencies are never shared between calls, even
        // on the same proxy.
        var scope = ServiceProvider.CreateScope();
        object? task = null;

        try
        {
            // TImplementation itself must be registered, not only TInterface. If it is not, this
            // throws and the finally block disposes the scope.
            var instance = scope.ServiceProvider.GetRequiredService<TImplementation>();
            // Exceptions thrown synchronously by the implementation reach the caller wrapped in
            // TargetInvocationException.
            task = targetMethod.Invoke(instance, args);
            return task;
        }
        finally
        {
            // Only Task and Task<T> results defer disposal until completion. task stays null when
            // resolving or invoking throws, so those failures take the immediate-dispose path.
            if (task is Task asyncResult)
            {
                // This is a new task, chained to the original one to dispose the new scope
                _ = asyncResult.ContinueWith(_ => scope.Dispose(), TaskScheduler.Current);
            }
            else
            {
                // Covers synchronous returns and failed calls alike.
                scope.Dispose();
            }
        }
    }
}

/// <summary>
/// Provides a decorator pattern that wraps service invocations in a <see cref="IServiceScope"/>
/// where the interface and implementation type are the same.
/// </summary>
/// <remarks>
/// This is a convenience class for the common case where <typeparamref name="T"/> is used
/// as both the interface type and the implementation type.
/// </remarks>
/// <typeparam name="T">The type to use as both the interface and implementation type.</typeparam>
public class ServiceScopeWrappedDecorator<T> : ServiceScopeWrappedDecorator<T, T>
{ }
