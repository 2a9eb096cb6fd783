using System.Reflection;
using Tallarel.nVisionDotNet.Common.App.Modules;
using Tallarel.nVisionDotNet.Common.Api.Extensions;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.Configuration;
using System.Runtime.Loader;

namespace Tallarel.nVisionDotNet.Common.Api.Modules;

/// <summary>
/// Finds the IModule implementations of each referenced application part assembly and creates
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
        var enabled = moduleInfos.Where(moduleInfo => moduleInfo.IsEnabled).ToArray();
        var types = enabled
            .Select(moduleInfo => Assembly.Load(moduleInfo.AssemblyName))
            .Distinct()
            .SelectMany(assembly => assembly.GetTypes())
            .Where(IsModuleType);

        // Each module type needs a public parameterless constructor, or Activator throws. An
        // assembly may hold several modules, so only the enabled ones by name are kept.
        return types
            .Select(type => (IModule)Activator.CreateInstance(type)!)
            .Where(module => enabled.Any(moduleInfo => moduleInfo.Name == module.Name))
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

        // The program joins its modules into one assembly or several: each module type found
        // gives its own module info.
        foreach (var moduleType in moduleTypes)
        {
            var module = (IModule)Activator.CreateInstance(moduleType)!;
            // Copying the strings means nothing retained references objects from the load
            // context that is about to be unloaded.
            var moduleName = new string(module.Name.AsSpan());
            var isEnabled = module.IsEnabled(moduleSettings, configuration);
            var apis = module.ApiAssemblies.Select(x => new string(x.GetName().Name!.AsSpan())).ToArray();
            yield return new ModuleInfo(moduleName, assemblyName, isEnabled, apis);
        }
    }

    /// <summary>
    /// Any concrete class assignable to IModule counts.
    /// </summary>
    private static bool IsModuleType(Type type) => ModuleType.IsAssignableFrom(type) && type is { IsInterface: false, IsAbstract: false };
}
