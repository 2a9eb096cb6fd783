/*
 * Registers a module's initializer type T as IModuleInitializer or IBackgroundModuleInitializer,
 * both through AddScopedWithServiceScopeWrappedDecorator, so the two methods differ only in the
 * interface T is exposed as.
 */
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddModuleInitializer<T>(this IServiceCollection services)
        where T : class, IModuleInitializer
    {
        return services.AddScopedWithServiceScopeWrappedDecorator<IModuleInitializer, T>();
    }

    public static IServiceCollection AddBackgroundModuleInitializer<T>(this IServiceCollection services)
        where T : class, IBackgroundModuleInitializer
    {
        return services.AddScopedWithServiceScopeWrappedDecorator<IBackgroundModuleInitializer, T>();
    }
}
