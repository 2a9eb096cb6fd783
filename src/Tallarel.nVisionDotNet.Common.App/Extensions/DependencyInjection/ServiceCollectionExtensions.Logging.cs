/*
 * Scans assemblies for concrete classes implementing IDomainEventAsyncCommandHandler<,>. For each
 * closed interface, it registers MakeAsyncDomainEventHandler over the same two type arguments as a
 * transient MediatR INotificationHandler of the first argument.
 */
using Tallarel.nVisionDotNet.Common.App.Context;
using Tallarel.nVisionDotNet.Common.App.Messaging.GenericHandlers;
using Mapster;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;

public static partial class ServiceCollectionExtensions
{
    /// <summary>
    /// Register all domain event handlers in the given assemblies
    /// </summary>
    public static IServiceCollection AddAsyncDomainEventHandlerFromAssemblies(
        this IServiceCollection services,
        params Assembly[] assemblies)
    {
        var openNotificationHandlerType = typeof(INotificationHandler<>);
        var openDecoratorType = typeof(MakeAsyncDomainEventHandler<,>);
        var openRequestInterface = typeof(IDomainEventAsyncCommandHandler<,>);

        var allTypes = assemblies.SelectMany(a => a.DefinedTypes)
            .Where(t => !t.IsOpenGeneric())
            .Where(t => t.IsConcrete())
            .Where(t => t.FindInterfacesThatClose(openRequestInterface).Any());

        foreach (var type in allTypes)
        {
            // One class can close the interface several times, giving one registration for each
            // closed interface.
            foreach (var interfaceType in type.FindInterfacesThatClose(openRequestInterface).ToArray())
            {
                var args = interfaceType.GetGenericArguments();

                if (args.Length != 2) continue;

                var concreteType = openNotificationHandlerType.MakeGenericType(args[0]);
                var decoratorType = openDecoratorType.MakeGenericType(args[0], args[1]);
                // This is AddTransient, not TryAdd, so several handlers for one event each add
                // their own INotificationHandler registration, and scanning the same assembly
                // twice duplicates them.
                services.AddTransient(concreteType, decoratorType);
            }
        }
        
        return services;
    }
}
