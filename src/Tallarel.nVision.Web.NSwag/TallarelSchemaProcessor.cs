/*
 * Schema processor that reshapes generated schemas in two passes. The first replaces each
 * PropertyUpdater<> property's schema with the schema of its newValue. The second walks the schema
 * tree: it rewrites enum-keyed dictionaries as fixed objects, and it turns types marked with
 * JsonInheritanceConverter into a oneOf of their derived schemas. A flag makes nested calls return
 * at once while processing runs. The visited set lives as long as the instance, so each schema
 * object is walked at most once over all calls.
 */
using NJsonSchema;
using NJsonSchema.Converters;
using NJsonSchema.Generation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Tallarel.nVision.Web.NSwag.Extensions;
using Tallarel.Vision.Web.PropertyUpdater;
using Newtonsoft.Json;

namespace Tallarel.nVision.Web.NSwag
{
    public class TallarelSchemaProcessor : ISchemaProcessor
    {
        /// <summary>
        /// True only while Process is running on this instance.
        /// </summary>
        private bool _innerProcessing;

        public void Process(SchemaProcessorContext context)
        {
            // A nested call made during this instance's own processing returns at once, so schemas
            // created inside it are not processed by this processor.
            if (_innerProcessing)
                return;
            try
            {
                _innerProcessing = true;
                ProcessPropertyUpdater(context);
                ProcessInheritance(context);
            }
            finally 
            { 
                // Cleared in finally so that an exception does not leave every later call skipped.
                _innerProcessing = false; 
            }
        }

        private void ProcessPropertyUpdater(SchemaProcessorContext context)
        {
            var processed = false;
            var properties = context.ContextualType.OriginalType.GetProperties();
            // Properties of a generic type whose generic definition matches PropertyUpdater<>.
            var propertyUpdaterProperties = properties
                                                          .Where(x => x.PropertyType.IsGenericType
                                                          && typeof(PropertyUpdater<>).IsAssignableFrom(x.PropertyType.GetGenericTypeDefinition()));
            foreach (var propertyUpdater in propertyUpdaterProperties)
            {
                var processedSchema = context.Schema;
                // When the context schema is only a $ref, the referenced schema is the one that is
                // edited.
                if (processedSchema.HasReference)
                    processedSchema = processedSchema.Reference;

                if (processedSchema != null)
                {
                    // The name match ignores case, so a CLR property Name finds the schema key
                    // "name".
                    var prop = processedSchema.ActualProperties.FirstOrDefault(x => string.Compare(x.Key, propertyUpdater.Name, StringComparison.InvariantCultureIgnoreCase) == 0);
                    // The wrapper is replaced only when its schema has a newValue property;
                    // otherwise the property stays as generated.
                    if (prop.Value != null && prop.Value.ActualSchema.ActualProperties.TryGetValue("newValue", out var namePropertySchema))
                    {
                        namePropertySchema.IsRequired = false;

                        // An object reference is inlined by copying the referenced properties and
                        // dropping the $ref, so later edits do not reach the shared type schema;
                        // enum references are kept.
                        if (namePropertySchema.HasReference && namePropertySchema.Reference != null && !namePropertySchema.Reference.IsEnumeration)
                        {
                            foreach (var refKeyValue in namePropertySchema.Reference.Properties)
                                namePropertySchema.Properties[refKeyValue.Key] = refKeyValue.Value;
                            namePropertySchema.Reference = null;
                        }

                        // The original key now holds the newValue schema directly, so "name"
                        // describes the wrapped value and not the wrapper.
                        processedSchema.Properties[prop.Key] = namePropertySchema;
                        processed = true;
                    }
                }
            }

            // [JsonIgnore] properties are pruned only if at least one wrapper was replaced above.
            if (processed)
            {
                // remove unused [JsonIgnore] properties
                foreach (var propertyUpdater in properties.Where(x => x.GetCustomAttributes<JsonIgnoreAttribute>(true).Any()))
                {
                    var processedSchema = context.Schema;
                    if (processedSchema.HasReference)
                        processedSchema = processedSchema.Reference;

                    if (processedSchema != null)
                    {
                        var prop = processedSchema.ActualProperties.FirstOrDefault(x => string.Compare(x.Key, propertyUpdater.Name, StringComparison.InvariantCultureIgnoreCase) == 0);
                        // A default KeyValuePair has a null key, which means no schema property
                        // matched.
                        if (prop.Key != null)
                            processedSchema.Properties.Remove(prop.Key);
                    }
                }
            }
        }

        private void ProcessInheritance(SchemaProcessorContext context)
        {
            var parentType = context.ContextualType.OriginalType;
            var jsonSchema = context.Schema;

            ProcessInheritance(parentType, jsonSchema, context);
        }

        private void ProcessInheritance(Type propType, JsonSchema jsonSchema, SchemaProcessorContext context)
        {
            // Each schema object is handled once per processor instance, which also stops the walk
            // from looping on self-referencing types.
            if (jsonSchema == null || !_visitedSchemaList.Add(jsonSchema))
                return;

            // A schema that is only a $ref is not descended into here.
            if (jsonSchema.HasReference)
                return;

            // Matches a type declared exactly as IDictionary<,>, not Dictionary<,>; every such
            // dictionary returns after this block, whether or not its key is an enum.
            if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(IDictionary<,>)) // fix for enums as keys of dictionaries
            {
                var genericTypeArguments = propType.GetGenericArguments();
                if (genericTypeArguments[0].IsEnum)
                {
                    var actualSchema = jsonSchema.ActualSchema;

                    actualSchema.Reference = null;
                    actualSchema.Properties.Clear();
                    var camelCaseStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy();
                    // Each enum name becomes a required camelCase property, so the names Red and
                    // DarkBlue become "red" and "darkBlue". Each property takes only the type of
                    // the old value schema, or string when there is no value schema.
                    foreach (var enumName in Enum.GetNames(genericTypeArguments[0]))
                    {
                        var newJsonPropertyName = camelCaseStrategy.GetPropertyName(enumName, false);
                        actualSchema.Properties[newJsonPropertyName] = new JsonSchemaProperty { Type = (actualSchema.AdditionalPropertiesSchema?.Type ?? JsonObjectType.String) };
                        actualSchema.RequiredProperties.Add(newJsonPropertyName);
                    }

                    actualSchema.DictionaryKey = null;
                    actualSchema.AdditionalPropertiesSchema = null;

                    // The wrapper and its actual schema can be different objects, so the
                    // dictionary shape is removed from both.
                    jsonSchema.DictionaryKey = null;
                    jsonSchema.AdditionalPropertiesSchema = null;
                }

                return;
            }

            // Arrays recurse into their element type: T[] gives its element type and a generic
            // collection gives its first type argument, so List<Order> gives Order.
            if (jsonSchema.ActualSchema.IsArray)
            {
                ProcessInheritance(
                    propType.IsArray ? propType.GetElementType() : propType.GetGenericArguments().First(),
                    jsonSchema.ActualSchema.Item,
                    context);

                return;
            }

            // Recurses into each non-ignored CLR property that has a schema property of the same
            // name (case ignored), so nested types get the same treatment.
            foreach (PropertyInfo p in propType.GetProperties().Where(x => !x.GetCustomAttributes<JsonIgnoreAttribute>(true).Any()))
                if (!jsonSchema.ActualSchema.Properties.All(x => string.Compare(p.Name, x.Key, StringComparison.InvariantCultureIgnoreCase) != 0))
                {
                    KeyValuePair<string, JsonSchemaProperty> propDefinition = jsonSchema.ActualSchema.Properties.First(x => string.Compare(p.Name, x.Key, StringComparison.InvariantCultureIgnoreCase) == 0);
                    ProcessInheritance(p.PropertyType, propDefinition.Value, context);
                }

            // Only a type with JsonInheritanceConverter declared on itself, not inherited, gets
            // the oneOf rewrite.
            var inheritanceAttribute = propType.GetCustomAttributes(false).OfType<JsonInheritanceConverterAttribute>().FirstOrDefault();
            if (inheritanceAttribute == null)
                return;

            var discriminator = inheritanceAttribute?.DiscriminatorName;

            // Grouped by derived type, so a type registered under several discriminator keys gives
            // one oneOf entry and keeps all of those keys.
            var inheritanceAttributesByType = propType.GetCustomAttributes(false).OfType<JsonInheritanceAttribute>().GroupBy(x => x.Type);
            foreach (var jsonInheritanceAttribute in inheritanceAttributesByType)
            {
                // A type that names itself as a derived type throws NotSupportedException.
                if (propType == jsonInheritanceAttribute.Key)
                    throw new NotSupportedException("Wrong JsonInheritanceAttribute for " + jsonInheritanceAttribute.Key.FullName);

                // Any nested Process call that this triggers on this instance is skipped by the
                // flag.
                var derivedTypeSchema = context.GetOrCreateSchema(jsonInheritanceAttribute.Key);

                if (!string.IsNullOrEmpty(discriminator))
                {
                    // The indexer throws if the derived schema has no property with the
                    // discriminator's name.
                    var discriminatorPropertyDef = derivedTypeSchema.ActualSchema.ActualProperties[discriminator];
                    if (discriminatorPropertyDef.ActualSchema.IsEnumeration)
                    {
                        var discriminatorPropertyActualSchema = discriminatorPropertyDef.ActualSchema;

                        // An enum discriminator is inlined and narrowed to the keys this derived
                        // type is registered under; with enum values "Cat" and "Dog" and only the
                        // key "Dog" for Dog, Dog's schema keeps just "Dog".
                        discriminatorPropertyDef.Reference = null;
                        discriminatorPropertyDef.Type = discriminatorPropertyActualSchema.Type;
                        discriminatorPropertyDef.IsFlagEnumerable = discriminatorPropertyActualSchema.IsFlagEnumerable;

                        // ToArray takes a copy before the Clear calls below, which matters when
                        // the property is its own actual schema.
                        var enumAndEnumNames = discriminatorPropertyActualSchema.Enumeration.Select((e, idx) => new { Enumeration = e, EnumerationName = discriminatorPropertyActualSchema.EnumerationNames[idx] })
                            .Where(x => jsonInheritanceAttribute.Any(y => y.Key == x.Enumeration.ToString())).ToArray();

                        discriminatorPropertyDef.Enumeration.Clear();
                        discriminatorPropertyDef.EnumerationNames.Clear();

                        foreach (var oneEnumAndOnEnumName in enumAndEnumNames)
                        {
                            discriminatorPropertyDef.Enumeration.Add(oneEnumAndOnEnumName.Enumeration);
                            discriminatorPropertyDef.EnumerationNames.Add(oneEnumAndOnEnumName.EnumerationName);
                        }
                    }

                    derivedTypeSchema.ActualSchema.AdjustToSelfRequirementsForGetModel(jsonInheritanceAttribute.Key, false);
                }

                // Each derived type is added as a oneOf entry that references its schema.
                jsonSchema.OneOf.Add(new JsonSchema { Reference = derivedTypeSchema });
            }

            // The base schema then keeps only the discriminator property and requires only it.
            foreach (var prop in jsonSchema.Properties.Where(x => x.Key != discriminator).ToArray())
                jsonSchema.Properties.Remove(prop);
            jsonSchema.RequiredProperties.Clear();
            jsonSchema.RequiredProperties.Add(discriminator);

            jsonSchema.AdjustToSelfRequirementsForGetModel(propType, false);
        }

        /// <summary>
        /// Never cleared, so a schema walked in an earlier call is skipped in every later call.
        /// </summary>
        readonly HashSet<JsonSchema> _visitedSchemaList = new HashSet<JsonSchema>();
    }
}
