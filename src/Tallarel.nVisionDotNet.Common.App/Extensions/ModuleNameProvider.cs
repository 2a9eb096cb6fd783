using System;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class ModuleNameProvider
{
    public const string NamespacePrefix = "Tallarel.nVisionDotNet.";

    /// <summary>
    /// This method expects a specified pattern in the project namespace in order to correctly resolve the module name.<br />
    /// 1. Namespace has to start with 'Tallarel.nVisionDotNet.', which is the <see cref="NamespacePrefix"/> const value.<br />
    /// 2. After that it is expected that the module name directly follows, ended with a dot.<br />
    /// 3. Everything after the module name and the dot is unimportant here.
    /// </summary>
    public static string GetModuleName(this object @object)
    {
        // This uses the runtime type, so a derived object resolves from its own namespace, not the
        // declaring type's.
        return GetModuleNameFromNamespace(@object.GetType().FullName);
    }

    /// <inheritdoc cref="GetModuleName(object)"/>
    public static string GetModuleName(this Type type)
    {
        return GetModuleNameFromNamespace(type.FullName);
    }

    /// <inheritdoc cref="GetModuleName(object)"/>
    public static string GetModuleName(this TypeInfo typeInfo)
    {
        return GetModuleNameFromNamespace(typeInfo.FullName);
    }

    /// <inheritdoc cref="GetModuleName(object)"/>
    public static string GetNameOfModuleOwning<T>()
    {
        return GetModuleNameFromNamespace(typeof(T).FullName);
    }

    /// <summary>
    /// For example, "Tallarel.nVisionDotNet.Sales.Orders.Order" gives "Sales", and
    /// "Tallarel.nVisionDotNet.Sales" with no further dot also gives "Sales".
    /// </summary>
    private static string GetModuleNameFromNamespace(this string typeFullName)
    {
        if (!typeFullName.StartsWith(NamespacePrefix))
            throw new InvalidOperationException($"This type '{typeFullName}' does not belong to any known module.");

        string namespaceAfterPrefix = typeFullName.Replace(NamespacePrefix, string.Empty);
        int dotIndex = namespaceAfterPrefix.IndexOf('.');
        string moduleName = dotIndex == -1 ? namespaceAfterPrefix : namespaceAfterPrefix.Substring(0, dotIndex);

        // Common holds shared code like this class, so it is never reported as a module. The match
        // is exact and case-sensitive.
        if (moduleName == "Common")
            throw new InvalidOperationException($"This type '{typeFullName}' belongs to the Common project, which is not a valid module.");

        return moduleName;
    }
}
