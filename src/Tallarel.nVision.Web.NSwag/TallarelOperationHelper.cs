/*
 * Reflection and schema helpers for NSwag processors. They collect the concrete subtypes of a base
 * type across several assemblies, strip a New or Update prefix from a type name, and get a schema
 * for a type through either an operation context or a schema-processor context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Namotion.Reflection;
using NJsonSchema;
using NJsonSchema.Generation;
using NSwag.Generation.Processors;
using NSwag.Generation.Processors.Contexts;
using NSwag;

namespace Tallarel.nVision.Web.NSwag
{
    public static class TallarelOperationHelper
    {
        /// <summary>
        /// Scans the base type's own assembly first and then each given assembly in order,
        /// appending to one list; nothing is deduplicated, so an assembly passed twice, or the base
        /// type's own assembly passed again, yields its types again.
        /// </summary>
        public static List<Type> GetNoAbstractDerivedTypes(this Type baseType, Assembly[] assemblies)
        {
            List<Type> derivedTypes = GetNoAbstractDerivedTypesFromAssembly(baseType, Assembly.GetAssembly(baseType));

            return assemblies.Aggregate(derivedTypes, (types, assembly) =>
            {
                types.AddRange(GetNoAbstractDerivedTypesFromAssembly(baseType, assembly));
                return types;
            });
        }

        private static List<Type> GetNoAbstractDerivedTypesFromAssembly(Type baseType, Assembly assembly)
        {
            List<Type> types = new List<Type>();

            foreach (Type exportedType in assembly.GetTypes())
            {
                // GetTypes includes non-public types; the base type itself and abstract types,
                // interfaces among them, are left out.
                if (!exportedType.IsAbstract && exportedType != baseType && baseType.IsAssignableFrom(exportedType))
                {
                    types.Add(exportedType);
                }
            }

            return types;
        }

        public static string MapTypeProperty(this string typeValue)
        {
            // Replace removes every occurrence and not only the prefix: "NewOrder" gives "Order"
            // and "NewsNew" gives "s". At most one of the two words is handled, so "NewUpdateX"
            // gives "UpdateX".
            if (typeValue.StartsWith("New"))
            {
                return typeValue.Replace("New", "");
            }
            if (typeValue.StartsWith("Update"))
            {
                return typeValue.Replace("Update", "");
            }
            return typeValue;
        }

        public static JsonSchema GetOrCreateSchema(this OperationProcessorContext operationContext, Type type)
        {
            // Both values of the resolver's flag are checked. A type already registered goes to
            // Generate; otherwise GenerateWithReference creates the schema through the resolver.
            if (operationContext.SchemaResolver.HasSchema(type, false) || operationContext.SchemaResolver.HasSchema(type, true))
            {
                return operationContext.SchemaGenerator.Generate(type, operationContext.SchemaResolver);
            }

            return operationContext.SchemaGenerator.GenerateWithReference<JsonSchema>(type.ToContextualType(), operationContext.SchemaResolver);
        }

        /// <summary>
        /// Same branching as the operation-context overload, but it uses the schema processor's
        /// resolver and generator.
        /// </summary>
        public static JsonSchema GetOrCreateSchema(this SchemaProcessorContext schemaProcessorContext, Type type)
        {
            if (schemaProcessorContext.Resolver.HasSchema(type, false) || schemaProcessorContext.Resolver.HasSchema(type, true))
            {
                return schemaProcessorContext.Generator.Generate(type, schemaProcessorContext.Resolver);
            }

            return schemaProcessorContext.Generator.GenerateWithReference<JsonSchema>(type.ToContextualType(), schemaProcessorContext.Resolver);
        }

        /// <summary>
        /// True only for Nullable&lt;T&gt; types such as int?; a null type, a reference type or any
        /// other generic type gives false.
        /// </summary>
        public static bool IsNullable(this Type type) => type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
    }
}
