/*
 * Derives module and display names for startup initializers. Each helper first unwraps a
 * ServiceScopeWrappedDecorator subclass to the interface it decorates, then applies the matching
 * Type extension. A decorated initializer is therefore grouped and logged under the wrapped type.
 */
using Tallarel.nVisionDotNet.Common.App.Decorators;
using Tallarel.nVisionDotNet.Common.App.Extensions;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Modules.Extensions;

public static class ModuleInitializerExtensions
{
    public static string GetModuleName(this IModuleInitializer initializer)
    {
        return initializer.GetType()
            .GetTypeName(
                type => type.GetModuleName());
    }

    public static string GetFriendlyTypeName(this IModuleInitializer initializer)
    {
        return initializer.GetType()
            .GetTypeName(
                type => type.GetFriendlyTypeName());
    }

    public static string GetModuleName(this IBackgroundModuleInitializer initializer)
    {
        return initializer.GetType()
            .GetTypeName(
                type => type.GetModuleName());
    }

    public static string GetFriendlyTypeName(this IBackgroundModuleInitializer initializer)
    {
        return initializer.GetType()
            .GetTypeName(
                type => type.GetFriendlyTypeName());
    }

    /// <summary>
    /// Only the direct base type is checked. For class X : ServiceScopeWrappedDecorator&lt;X,
    /// IFoo&gt; the result is IFoo, and any other type, including deeper subclasses, is returned
    /// unchanged.
    /// </summary>
    public static Type UnwrapType(this Type type)
    {
        if (type.BaseType is not null && type.BaseType.IsGenericType &&
            type.BaseType.GetGenericTypeDefinition() == typeof(ServiceScopeWrappedDecorator<,>))
        {
            //C# class extending ServiceScopeWrappedDecorator<<same>, TInterface>
            return type.BaseType.GetGenericArguments()[1];
        }

        return type;
    }

    /// <summary>
    /// All four public helpers use this method, so they unwrap in the same way.
    /// </summary>
    private static string GetTypeName(this Type moduleInitializerType, Func<Type, string> typeFunc)
        => typeFunc(moduleInitializerType.UnwrapType());
}
