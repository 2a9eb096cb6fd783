/*
 * Finds concrete types assignable to a given base type, searching only assemblies that are this
 * library itself or that reference it. Before the search, it probes the application's private bin
 * paths for DLLs that are not yet loaded. It also probes the application base directory when no
 * probe setting is made. Each DLL is opened reflection-only to read its references, and those
 * passing the reference filter are loaded into the app domain by name. The type search then runs
 * over the app domain's loaded assemblies, so newly loaded ones are included.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Tallarel.Courier.Extensions;

namespace Tallarel.Courier.Bootstraper
{
    internal class AssemblyTypeScanner
    {
        /// <summary>
        /// Simple name of the assembly holding this class, read once and used by the reference
        /// filter.
        /// </summary>
        private static readonly string CourierAssemblyName = typeof(AssemblyTypeScanner).Assembly.GetName().Name;

        /// <summary>
        /// Keeps this library's own assembly and the assemblies that reference it, or reference an
        /// assembly whose name starts with "Tallarel.Courier", compared without regard to case.
        /// </summary>
        private static Func<Assembly, bool> CourierReferenceAssemblyFilter => (Assembly a) => a.GetName().Name == CourierAssemblyName || a.GetReferencedAssemblies().Any(r => r.Name == CourierAssemblyName || r.Name.StartsWith("Tallarel.Courier", StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The directory scan and loading run as soon as this method is called, because
        /// LoadAssembliesWithCourierReferences is an ordinary method; the type filtering is
        /// deferred until the result is enumerated. Abstract types, interfaces included, are
        /// dropped, while baseType itself is kept when it is concrete.
        /// </summary>
        public IEnumerable<Type> GetAllTypeInheritFrom(Type baseType) => (from x in LoadAssembliesWithCourierReferences().SelectMany((Assembly assembly) => assembly.SafeGetExportedTypes(), (Assembly assembly, Type type) => new
        {
            assembly,
            type
        })
                                                                          where !x.type.IsAbstract
                                                                          where baseType.IsAssignableFrom(x.type)
                                                                          select x.type);

        private static IEnumerable<string> GetAssemblyDirectories()
        {
            // A null PrivateBinPath yields no extra directories; otherwise entries are separated
            // by semicolons and blank entries are skipped.
            string[] array = ((AppDomain.CurrentDomain.SetupInformation.PrivateBinPath == null) ? new string[0] : AppDomain.CurrentDomain.SetupInformation.PrivateBinPath.Split(';'));
            foreach (string item in from path in array
                                    where !string.IsNullOrWhiteSpace(path)
                                    select path)
            {
                yield return item;
            }

            // The application base is searched only when PrivateBinPathProbe is null.
            if (AppDomain.CurrentDomain.SetupInformation.PrivateBinPathProbe == null)
            {
                yield return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            }
        }

        /// <summary>
        /// Dynamic and reflection-only assemblies are excluded, so assemblies opened only for
        /// inspection by the scan below never reach the type search.
        /// </summary>
        private static IEnumerable<Assembly> GetLoadedCourierReferencedAssemblies() => from assembly in AppDomain.CurrentDomain.GetAssemblies()
                                                                                       where CourierReferenceAssemblyFilter(assembly)
                                                                                       where !assembly.IsDynamic
                                                                                       where !assembly.ReflectionOnly
                                                                                       select assembly;

        private IEnumerable<Assembly> LoadAssembliesWithCourierReferences()
        {
            string[] existingAssemblyPaths = (from a in GetLoadedCourierReferencedAssemblies()
                                              select a.Location).ToArray();
            foreach (string directory in GetAssemblyDirectories())
            {
                // Files whose full path matches an already loaded assembly's location, ignoring
                // case, are not reopened.
                string[] array = (from f in Directory.GetFiles(directory, "*.dll")
                                  where !existingAssemblyPaths.Contains(f, StringComparer.OrdinalIgnoreCase)
                                  select f).ToArray();
                foreach (string text in array)
                {
                    Assembly assembly = null;
                    try
                    {
#pragma warning disable SYSLIB0018
                        // Reflection-only loading reads metadata and references without running
                        // code; a native DLL raises BadImageFormatException and is skipped with
                        // assembly left null.
                        assembly = Assembly.ReflectionOnlyLoadFrom(text);
                    }
#pragma warning restore SYSLIB0018
                    catch (BadImageFormatException)
                    {
                    }
                    catch (FileLoadException)
                    {
                    }

                    if (!((assembly != null) && CourierReferenceAssemblyFilter(assembly)))
                    {
                        continue;
                    }

                    try
                    {
                        // Loads the matching assembly for execution by its name; any failure here
                        // is swallowed and the loop moves on to the next file.
                        Assembly.Load(assembly.GetName());
                    }
                    catch
                    {
                    }
                }
            }

            // Queried again after loading, so the result includes the assemblies loaded above.
            return GetLoadedCourierReferencedAssemblies();
        }
    }
}
