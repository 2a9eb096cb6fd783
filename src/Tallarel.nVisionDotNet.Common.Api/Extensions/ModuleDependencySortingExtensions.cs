/*
 * Orders modules so that each dependent module comes after the dependent modules it names, using a
 * depth-first search. Modules without declared dependencies are emitted first, in their original
 * order. A name met again while still on the search path raises CircularDependencyException. A
 * dependency that matches no module at all raises MissingDependencyException.
 */
using Tallarel.nVisionDotNet.Common.Api.Modules;
using JetBrains.Annotations;

namespace Tallarel.nVisionDotNet.Common.Api.Extensions;

public static class ModuleDependencySortingExtensions
{
    [MustUseReturnValue]
    public static IEnumerable<IModule> OrderByDependencies(this IReadOnlyCollection<IModule> modules)
    {
        var independentModules = modules.Where(m => m is not IDependentModule).ToList();
        var dependentModules = modules.OfType<IDependentModule>().ToList();

        // Names must be unique among dependent modules; ToDictionary throws on a duplicate.
        var dependentByName = dependentModules.ToDictionary(m => m.Name);

        var visited = new HashSet<string>();
        var visiting = new HashSet<string>();
        var sorted = new List<IModule>();
        foreach (var module in dependentModules)
        {
            Visit(module, visited, visiting, dependentByName, modules, sorted);
        }

        // For [A, B→C, C], where A is independent, the result is A, C, B.
        return independentModules.Concat(sorted);
    }

    private static void Visit(IDependentModule module, HashSet<string> visited, HashSet<string> visiting, Dictionary<string, IDependentModule> dependentByName, IReadOnlyCollection<IModule> modules, List<IModule> sorted)
    {
        if (visited.Contains(module.Name))
        {
            return;
        }

        // A name still in the visiting set means the path looped back to it, so A→B→A throws when
        // A is reached again.
        if (!visiting.Add(module.Name))
        {
            throw new CircularDependencyException(module);
        }

        foreach (var dependencyName in module.ModuleDependencies)
        {
            if (dependentByName.TryGetValue(dependencyName, out var dependency))
            {
                Visit(dependency, visited, visiting, dependentByName, modules, sorted);
            }
            else if (modules.All(m => m.Name != dependencyName))
            {
                throw new MissingDependencyException(module, dependencyName);
            }
        }

        // Each module is added after all of its dependencies have been added, so sorted is in
        // post-order.
        visiting.Remove(module.Name);
        visited.Add(module.Name);
        sorted.Add(module);
    }
}

public class CircularDependencyException : Exception
{
    public IDependentModule ModuleAffected { get; }

    public CircularDependencyException(IDependentModule module)
        : base($"Detected circular dependency at module: '{module.Name}'.")
    {
        ModuleAffected = module;
    }
}

public class MissingDependencyException : Exception
{
    public IDependentModule Module { get; }

    public string MissingDependencyName { get; }

    public MissingDependencyException(IDependentModule module, string missingDependencyName)
        : base($"Module '{module.Name}' has missing dependency: '{missingDependencyName}'.")
    {
        Module = module;
        MissingDependencyName = missingDependencyName;
    }
}
