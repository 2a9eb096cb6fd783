using System.Reflection;
using Microsoft.AspNetCore.Mvc.ApplicationParts;

namespace Tallarel.nVisionDotNet.Common.Api.Modules;

/// <summary>
/// Replaces MVC's default part discovery so that API assemblies belonging only to disabled modules
/// never become application parts, which keeps their controllers unexposed.
/// </summary>
public class CustomApplicationPartManager : ApplicationPartManager
{
    private readonly ModuleProvider _moduleProvider;

    public CustomApplicationPartManager(ModuleProvider moduleProvider)
    {
        _moduleProvider = moduleProvider;
    }

    /// <summary>
    /// Adds one ApplicationPart per distinct assembly, in the order produced by
    /// GetApplicationPartAssemblies, so the entry assembly's parts come first.
    /// </summary>
    internal void PopulateDefaultParts(string entryAssemblyName)
    {
        var assemblies = GetApplicationPartAssemblies(entryAssemblyName);

        var seenAssemblies = new HashSet<Assembly>();

        foreach (var assembly in assemblies)
        {
            if (!seenAssemblies.Add(assembly))
            {
                // "assemblies" may contain duplicate values, but we want unique ApplicationPart instances.
                // Note that we prefer to use a HashSet over Distinct since the latter eagerly enumerates
                // the sequence while preserving order. We don't want to do that since we want this operation
                // to be as lazy as possible. It is also likely that the cost of allocating a HashSet to be reasonably low
                // given that dependency graphs tend to be somewhat small.
                continue;
            }

            var parts = ApplicationPartFactory.GetApplicationPartFactory(assembly).GetApplicationParts(assembly);
            foreach (var applicationPart in parts)
            {
                ApplicationParts.Add(applicationPart);
            }
        }
    }

    private IEnumerable<Assembly> GetApplicationPartAssemblies(string entryAssemblyName)
    {
        var entryAssembly = Assembly.Load(new AssemblyName(entryAssemblyName));
        // Maps each API assembly name to whether any module listing it is enabled; an assembly
        // shared by several modules stays included while at least one of them is on.
        var moduleInfos = _moduleProvider.ModuleInfos
            .SelectMany(
                moduleInfo => moduleInfo.ApiAssemblyNames
                    .Select(assemblyName => (assemblyName, moduleInfo)))
            .GroupBy(x => x.assemblyName)
            .Select(g => (g.Key, g.Any(x => x.moduleInfo.IsEnabled))).ToDictionary(
                x => x.Key,
                x => x.Item2);

        // Assemblies that no module claims are always kept; only those claimed solely by disabled
        // modules are dropped.
        var assemblyPartAttributesWithoutModules = entryAssembly.GetCustomAttributes<ApplicationPartAttribute>()
            .Where(attribute => !moduleInfos.TryGetValue(attribute.AssemblyName, out var isEnabled) || isEnabled);

        var assemblies = assemblyPartAttributesWithoutModules
            .Select(name => Assembly.Load(name.AssemblyName))
            .OrderBy(assembly => assembly.FullName, StringComparer.Ordinal)
            .SelectMany(GetAssemblyClosure);

        // The entry assembly and its related assemblies come first, followed by the referenced
        // parts in ordinal name order.
        return GetAssemblyClosure(entryAssembly).Concat(assemblies);

        // The SDK will not include the entry assembly as an application part. We'll explicitly list it
        // and have it appear before all other assemblies \ ApplicationParts.
        // Then include assemblies for any referenced MVC application parts. 
        // Technically we don't need to get a "closure" here since the SDK 
        // already did it for us, but this is the opportunity where we could
        // compute the manifest ApplicationParts instead of the SDK.
        // We order by assembly name to ensure stability of results.
        static IEnumerable<Assembly> GetAssemblyClosure(Assembly assembly)
        {
            yield return assembly;

            // NOTE: this enumerates assembly.GetReferencedAssemblies() transitively so you get the full closure.
            var assemblies = RelatedAssemblyAttribute.GetRelatedAssemblies(assembly, throwOnError: false)
                .OrderBy(assembly => assembly.FullName, StringComparer.Ordinal);

            foreach (var relatedAssembly in assemblies)
            {
                yield return relatedAssembly;
            }
        }
    }
}
