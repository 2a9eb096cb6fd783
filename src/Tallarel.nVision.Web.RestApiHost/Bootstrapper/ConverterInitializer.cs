/*
 * Attaches TypeConverterAttribute registrations at runtime through TypeDescriptor, so each
 * matching type from the loaded Tallarel assemblies converts through a GenericFromJsonConverter
 * closed over that type. AddConverterAttributes scans the assemblies once. For each requested type
 * it picks the matching implementations and registers one converter per implementation. It then
 * registers NullableInt32Converter for int?. The registrations change only what TypeDescriptor
 * reports, not the types' reflected attributes, so they must be in place before TypeDescriptor is
 * asked for these converters.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Tallarel.Core.Domain.Helper;
using Tallarel.nVision.Web.RestApi.Serialization.Converters;

#endregion

namespace Tallarel.nVision.Web.RestApiHost.Bootstrapper
{
    public static class ConverterInitializer
    {
        /// <summary>
        ///     Zbiera wszystkie załadowane przez aplikację złożenia zależne od 'Tallarel'
        /// </summary>
        /// <returns>Sekwencja załadowanych złożeń, których nazwa zaczyna się od 'Tallarel'.</returns>
        private static IEnumerable<Assembly> GetLoadedTallarelAssemblies()
        {
            // Only assemblies already loaded when this runs are seen. Assemblies loaded later are
            // never scanned.
            return AppDomain.CurrentDomain.GetAssemblies().Where(assembly => !assembly.IsDynamic)
                .Where(assembly => !assembly.ReflectionOnly)
                .Where(assembly => assembly.GetName().Name.StartsWith("Tallarel", StringComparison.OrdinalIgnoreCase));
        }


        public static void AddConverterAttributes(params Type[] types)
        {
            var loadedTallarelAssemblies = GetLoadedTallarelAssemblies();
            // GetTypes throws ReflectionTypeLoadException if any type in a scanned assembly fails
            // to load, which aborts the whole registration.
            var loadedTallarelTypes = loadedTallarelAssemblies.SelectMany(a => a.GetTypes()).ToList();

            foreach (var type in types)
            {
                // The generic branch matches only when type is an open definition such as
                // typeof(IFoo<>). A closed type like IFoo<int> never equals
                // GetGenericTypeDefinition() and registers nothing.
                if (type.IsGenericType)
                {
                    //Zakładamy, że typ jest interfejsem generycznym w postaci IInterface<T>, gdzie przeszukamy wszystkie załadowane typy 'Tallarel' w poszukiwaniu klas implementujących interfejs, którego definicja typu jest taka jak zakładana
                    RegisterTypeConvertersImpl(loadedTallarelTypes.Where(t => t.IsClass && t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == type)).ToList());
                }
                else
                {
                    // This picks every non-interface type assignable to type, which includes
                    // abstract classes, structs and type itself when it is a class.
                    RegisterTypeConvertersImpl(loadedTallarelTypes.Where(t => type.IsAssignableFrom(t) && !t.IsInterface).ToList());
                }
            }

            AddConverterAttribute(typeof(NullableInt32Converter), typeof(int?));
        }

        private static void RegisterTypeConvertersImpl(List<Type> implementations)
        {
            foreach (var impl in implementations)
            {
                // Example: for an implementation Foo, this attaches GenericFromJsonConverter<Foo>
                // to Foo.
                AddConverterAttribute(typeof(GenericFromJsonConverter<>).MakeGenericType(impl), impl);
            }
        }

        public static void AddConverterAttribute(Type converter, Type implementation)
        {
            Attribute[] attrs = {new TypeConverterAttribute(converter)};

            // Contains(Attribute[]) compares TypeConverterAttribute by the converter type, so a
            // second call with the same pair adds nothing.
            if (!TypeDescriptor.GetAttributes(implementation).Contains(attrs))
            {
                TypeDescriptor.AddAttributes(implementation, attrs);
            }
        }
    }
}
