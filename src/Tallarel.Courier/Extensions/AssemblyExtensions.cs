using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Tallarel.Courier.Extensions
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The public types of the assembly; when some of them cannot be loaded, the ones that can,
        /// and none when the assembly cannot list its types at all.
        /// </summary>
        public static IEnumerable<Type> SafeGetExportedTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null && t.IsVisible);
            }
            catch (Exception)
            {
                return Enumerable.Empty<Type>();
            }
        }
    }
}
