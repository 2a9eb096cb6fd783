/*
 * Reflection helpers over Type. They build a readable generic type name, check for the command and
 * query marker interfaces, and search for closed forms of an open generic interface or of
 * IEnumerable<>. FindInterfacesThatClose walks the base-class chain recursively.
 * IsGenericQueryType relies on the IsGenericType(Type) overload defined here.
 */
using System.Linq.Expressions;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Queries;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class TypeExtensions
{
    public static string GetFriendlyTypeName(this Type type)
    {
        // Arrays recurse on their element type, so int[] gives "System.Int32[]"; generic
        // parameters keep their bare name, such as "T".
        if (type.IsArray) return $"{type.GetElementType()!.GetFriendlyTypeName()}[]";
        if (type.IsGenericParameter) return type.Name;
        if (!type.IsGenericType) return type.FullName!;

        var name = type.Name;
        // The arity suffix after the backtick is cut off and the arguments are named recursively,
        // so List<int> gives "System.Collections.Generic.List<System.Int32>".
        var index = name.IndexOf('`');
        var baseName = name[..index];
        var args = type.GetGenericArguments().Select(GetFriendlyTypeName);
        return $"{type.Namespace}.{baseName}<{string.Join(",", args)}>";
    }

    public static bool IsCommandType(this Type type)
    {
        // Either marker interface counts, whether implemented directly or through inheritance, and
        // so does the interface type itself, since IsAssignableFrom matches it too.
        return type.IsBaseCommandType() || type.IsBaseProxyCommandType();
    }

    public static bool IsBaseCommandType(this Type type)
    {
        return typeof(IBaseCommand).IsAssignableFrom(type);
    }

    public static bool IsBaseProxyCommandType(this Type type)
    {
        return typeof(IBaseProxyCommand).IsAssignableFrom(type);
    }

    public static bool IsGenericQueryType(this Type type)
    {
        return type.GetInterfaces().Any(t => t.IsGenericType(typeof(IQuery<>)));
    }

    internal static bool IsConcrete(this Type? type)
    {
        return type != null && !type.IsAbstract && !type.IsInterface;
    }

    internal static bool IsOpenGeneric(this Type type)
    {
        return type.IsGenericTypeDefinition || type.ContainsGenericParameters;
    }

    internal static IEnumerable<Type> FindInterfacesThatClose(this Type? pluggedType, Type templateType)
    {
        if (pluggedType == null)
            yield break;

        // Abstract classes and interfaces yield nothing, and this check also ends the walk once
        // the recursion reaches an abstract base class.
        if (!pluggedType.IsConcrete())
            yield break;

        foreach (var interfaceType in pluggedType.GetInterfaces().Where(type =>
                     type.IsGenericType && type.GetGenericTypeDefinition() == templateType))
            yield return interfaceType;

        // The walk stops at object; otherwise it continues with the base class, whose matches
        // follow those of the derived type.
        if (pluggedType.BaseType == typeof(object))
            yield break;

        foreach (var interfaceType in FindInterfacesThatClose(pluggedType.BaseType!, templateType))
            yield return interfaceType;
    }

    public static bool IsGenericType(this Type type, Type genericType)
    {
        return type.IsGenericType && type.GetGenericTypeDefinition() == genericType;
    }

    public static Type? GetEnumerableElementType(this Type? type)
    {
        if (type == null) return null;
        // Arrays return their element type directly; any other non-generic type returns null even
        // if it implements IEnumerable<T>, so string gives null.
        if (type.IsArray) return type.GetElementType();

        if (!type.IsGenericType) return null;
        if (type.GetGenericTypeDefinition() == typeof(IEnumerable<>)) return type.GetGenericArguments()[0];

        // A generic type that is not IEnumerable<> itself is searched for that interface, so
        // List<int> gives int and Dictionary<string,int> gives KeyValuePair<string,int>.
        var enumerableInterface = type.GetInterfaces()
            .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));

        return enumerableInterface?.GetGenericArguments()[0];
    }
}
