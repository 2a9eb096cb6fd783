/*
 * Collects every assembly reachable from a starting assembly by walking its references
 * breadth-first. An optional predicate filters reference names, and
 * GetReferencedTallarelAssemblies keeps only names starting with "Tallarel.".
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.App.Extensions;

public static class AssemblyExtensions
{
    public static ISet<Assembly> GetReferencedAssemblies(this Assembly assembly)
    {
        // Accepts every reference name, so the walk covers the whole graph that can be loaded.
        return GetReferencedAssemblies(assembly, _ => true);
    }

    public static ISet<Assembly> GetReferencedAssemblies(this Assembly assembly, Func<AssemblyName, bool> predicate)
    {
        // The set records each assembly already seen, including the start assembly, and becomes
        // the result. The queue holds assemblies whose references are still unread.
        HashSet<Assembly> loadedAssemblies = new HashSet<Assembly>();
        Queue<Assembly> queue = new Queue<Assembly>();

        queue.Enqueue(assembly);
        loadedAssemblies.Add(assembly);

        while (queue.Count > 0)
        {
            Assembly currentAssembly = queue.Dequeue();

            // Names are filtered before loading, so a rejected reference is never loaded and its
            // own references are never followed.
            AssemblyName[] assemblyNames = currentAssembly.GetReferencedAssemblies().Where(predicate).ToArray();

            foreach (Assembly referencedAssembly in from assemblyName in assemblyNames
                                                    let referencedAssembly = LoadAssembly(assemblyName)
                                                    where referencedAssembly != null
                                                    select referencedAssembly)
            {
                // Add returns false for an assembly already seen, which keeps cycles and repeated
                // references from being queued again.
                if (loadedAssemblies.Add(referencedAssembly))
                    queue.Enqueue(referencedAssembly);
            }
        }

        return loadedAssemblies;
    }

    public static ISet<Assembly> GetReferencedTallarelAssemblies(this Assembly assembly)
    {
        return GetReferencedAssemblies(assembly, x => x.FullName.StartsWith("Tallarel."));
    }

    /// <summary>
    /// Any load failure becomes null, so an unresolvable reference is skipped instead of ending the
    /// walk.
    /// </summary>
    private static Assembly? LoadAssembly(AssemblyName assemblyName)
    {
        try { return Assembly.Load(assemblyName); }
        catch { return null; }
    }
}
