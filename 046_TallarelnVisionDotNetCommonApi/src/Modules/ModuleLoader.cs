using System.Reflection;
using Tallarel.nVisionDotNet.Common.App.Modules;
using Tallarel.nVisionDotNet.Common.Api.Extensions;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.Configuration;
using System.Runtime.Loader;

namespace Tallarel.nVisionDotNet.Common.Api.Modules;

/// <summary>
/// Finds at most one IModule implementation per referenced application part assembly and creates
/// instances only for enabled modules.
/// </summary>
internal static class ModuleLoader
{
    private static readonly Type ModuleType = typeof(IModule);

    public static ModuleProvider CreateModuleProvider(
        IConfiguration configuration,
        string entryAssemblyName)
    {
        var moduleSettings = configuration.GetModuleSettings();
        var moduleInfos = GetModuleInfos(entryAssemblyName, moduleSettings, configuration);
        var modules = GetLoadedModules(moduleInfos);

        return new ModuleProvider(moduleInfos, modules);
    }

    private static ModuleInfo[] GetModuleInfos(
        string entryAssemblyName,
        ModuleSettings moduleSettings,
        IConfiguration configuration)
    {
        var entryAssembly = Assembly.Load(new AssemblyName(entryAssemblyName));
        // A collectible load context lets module metadata be read and then unloaded, so disabled
        // module assemblies are not kept loaded in the default context.
        var moduleTypeLoadContext = new AssemblyLoadContext(name: null, isCollectible: true);
        // Sorting by name case-insensitively gives a stable module order whatever the attribute
        // order is.
        var moduleInfos = entryAssembly.GetCustomAttributes<ApplicationPartAttribute>()
            .SelectMany(x => GetAssemblyModuleInfos(x.AssemblyName, moduleTypeLoadContext, moduleSettings, configuration))
            .OrderBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
            .ToArray();

        moduleTypeLoadContext.Unload();
        return moduleInfos;
    }

    private static IModule[] GetLoadedModules(IReadOnlyCollection<ModuleInfo> moduleInfos)
    {
        // Enabled assemblies are loaded again here into the default context, so the live module
        // instances come from types that will not be unloaded.
        var types = moduleInfos
            .Where(moduleInfo => moduleInfo.IsEnabled)
            .Select(moduleInfo => Assembly.Load(moduleInfo.AssemblyName))
            .SelectMany(assembly => assembly.GetTypes())
            .Where(IsModuleType);

        // Each module type needs a public parameterless constructor, or Activator throws.
        return types
            .Select(type => (IModule)Activator.CreateInstance(type)!)
            .ToArray();
    }

    private static IEnumerable<ModuleInfo> GetAssemblyModuleInfos(
        string assemblyName,
        AssemblyLoadContext assemblyLoadContext,
        ModuleSettings moduleSettings,
        IConfiguration configuration)
    {
        var assembly = assemblyLoadContext.LoadFromAssemblyName(new AssemblyName(assemblyName));
        var moduleTypes = assembly.GetTypes()
            .Where(IsModuleType)
            .ToArray();

        // An assembly may define zero or one module; two or more is a configuration error.
        switch (moduleTypes.Length)
        {
            case 0:
                yield break;
            case 1:
                var moduleType = moduleTypes[0];
                var module = (IModule)Activator.CreateInstance(moduleType)!;
                // Copying the strings means nothing retained references objects from the load
                // context that is about to be unloaded.
                var moduleName = new string(module.Name.AsSpan());
                var isEnabled = module.IsEnabled(moduleSettings, configuration);
                var apis = module.ApiAssemblies.Select(x => new string(x.GetName().Name!.AsSpan())).ToArray();
                yield return new ModuleInfo(moduleName, assemblyName, isEnabled, apis);
                yield break;
            default:
                throw new InvalidOperationException($"Multiple types implementing {ModuleType.FullName} found in assembly: {assemblyName}");
        }
    }

    /// <summary>
    /// Any concrete class assignable to IModule counts, so a second concrete implementation in the
    /// same assembly triggers the multiple-module error.
    /// </summary>
    private static bool IsModuleType(Type type) => ModuleType.IsAssignableFrom(type) && type is { IsInterface: false, IsAbstract: false };
}
