/*
 * Walks an NJsonSchema graph depth-first and rewrites object properties so that referenced
 * objects, nullable enums, arrays and (when the flag is set) plain properties end up listed as
 * required, with the ones that were optional marked nullable. AdjustToSelfRequirementsForGetModel
 * starts the walk. VisitJsonSchema recurses through references, items and oneOf/allOf/anyOf
 * branches before calling AdjustToSelfRequirements on the node, which in turn re-enters
 * VisitJsonSchema for nested property schemas. A static set of visited schemas stops cycles and
 * keeps a schema from being rewritten twice. An optional CLR type travels with the walk so
 * referenced properties can be matched by name to reflected property types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.nVision.Web.NSwag;
using NJsonSchema;

namespace Tallarel.nVision.Web.NSwag.Extensions
{
    public static class JsonSchemaExtensions
    {
        /// <summary>
        /// Shared static set that is never cleared, so a schema visited by one call is skipped by
        /// every later call in the process; concurrent calls take its lock to add to it.
        /// </summary>
        private static readonly HashSet<JsonSchema> _visitedSchemaList = new HashSet<JsonSchema>();

        /// <summary>
        /// Entry point. Type, when given, is the CLR model whose properties are looked up by name
        /// when a property refers to another schema. The flag decides whether plain properties are
        /// also made required-but-nullable.
        /// </summary>
        public static void AdjustToSelfRequirementsForGetModel(this JsonSchema jsonSchema, Type type = null,
            bool useRequiredNullValueForSimpleType = true)
        {
            VisitJsonSchema(jsonSchema, type, useRequiredNullValueForSimpleType);
        }

        /// <summary>
        /// Adds the node to the shared set under the lock and returns if it was already there, so
        /// cyclic references terminate; the rest of the walk runs outside the lock.
        /// </summary>
        private static void VisitJsonSchema(JsonSchema jsonSchema, Type type, bool useRequiredNullValueForSimpleType)
        {
            if (jsonSchema == null) return;
            lock (_visitedSchemaList)
                if (!_visitedSchemaList.Add(jsonSchema)) return;

            // A reference wrapper is not adjusted itself: the walk continues in the target schema
            // and stops here.
            if (jsonSchema.Reference != null)
            {
                VisitJsonSchema(jsonSchema.Reference, type, useRequiredNullValueForSimpleType);
                return;
            }

            // Children are visited before this node is adjusted, so nested schemas are rewritten
            // first.
            VisitJsonSchema(jsonSchema.Item, type, useRequiredNullValueForSimpleType);

            foreach (var item in jsonSchema.Items)
                VisitJsonSchema(item, type, useRequiredNullValueForSimpleType);

            foreach (var sub in jsonSchema.OneOf)
                VisitJsonSchema(sub, type, useRequiredNullValueForSimpleType);

            foreach (var sub in jsonSchema.AllOf)
                VisitJsonSchema(sub, type, useRequiredNullValueForSimpleType);

            foreach (var sub in jsonSchema.AnyOf)
                VisitJsonSchema(sub, type, useRequiredNullValueForSimpleType);

            AdjustToSelfRequirements(jsonSchema, type, useRequiredNullValueForSimpleType);
        }

        /// <summary>
        /// VisitJsonSchema forwards the caller's flag; the default true applies only when it is
        /// omitted.
        /// </summary>
        private static void AdjustToSelfRequirements(this JsonSchema jsonSchema, Type type,
            bool useRequiredNullValueForSimpleType = true)
        {
            // Each property takes the first matching branch: inline object with its own
            // properties, reference, array, or plain value.
            foreach (var p in jsonSchema.Properties)
                if (p.Value.Properties.Count > 0)
                {
                    // Inline objects pass no CLR type down, so references inside them find no
                    // matching property and skip the nullable-enum case.
                    VisitJsonSchema(p.Value, null, useRequiredNullValueForSimpleType);
                }
                else if (p.Value.Reference is object)
                {
                    // Matches the property key to a CLR property ignoring case, so key
                    // 'customerId' finds CustomerId. The result is null when type is null or
                    // nothing matches.
                    var info = type?.GetProperties()
                        ?.FirstOrDefault(x => string.Compare(x.Name, p.Key, StringComparison.CurrentCultureIgnoreCase) == 0);

                    VisitJsonSchema(p.Value, info?.PropertyType, useRequiredNullValueForSimpleType);
                    // fix client: not required but still need object
                    if (p.Value.Reference.IsObject && !jsonSchema.RequiredProperties.Contains(p.Key))
                    {
                        // The reference moves into a oneOf entry so nullability can sit beside it.
                        // For example, an optional 'address' referring to an object schema becomes
                        // required, nullable, oneOf [address], with Reference cleared.
                        p.Value.IsNullableRaw = true;
                        p.Value.OneOf.Add(new JsonSchema {Reference = p.Value.Reference});
                        p.Value.Reference = null;
                        jsonSchema.RequiredProperties.Add(p.Key);
                    }

                    // fix client (jeśli jest to enum, a w DB dozwolona jest wartość NULL)
                    if (p.Value.Reference?.IsEnumeration == true)
                        if (info is object)
                            if (TallarelOperationHelper.IsNullable(info.PropertyType))
                            {
                                // Reached only when the reference is still set after the object
                                // case. The enum reference is wrapped the same way, and the key is
                                // added only if absent so it is not listed twice.
                                p.Value.IsNullableRaw = true;
                                p.Value.OneOf.Add(new JsonSchema {Reference = p.Value.Reference});
                                p.Value.Reference = null;
                                if (!jsonSchema.RequiredProperties.Contains(p.Key))
                                    jsonSchema.RequiredProperties.Add(p.Key);
                            }
                }
                else if (p.Value.IsArray)
                {
                    // Array item schemas are walked without a CLR type. The array becomes required
                    // and nullable only when it was optional, so an already required array stays
                    // non-nullable.
                    VisitJsonSchema(p.Value, null, useRequiredNullValueForSimpleType);
                    if (!jsonSchema.RequiredProperties.Contains(p.Key))
                    {
                        p.Value.IsNullableRaw = true;
                        jsonSchema.RequiredProperties.Add(p.Key);
                    }
                }
                else if (useRequiredNullValueForSimpleType && !jsonSchema.RequiredProperties.Contains(p.Key))
                {
                    // Example: an optional string 'name' becomes required with IsNullableRaw true,
                    // so the key must be present but may hold null. With the flag false, such
                    // properties are left unchanged.
                    p.Value.IsNullableRaw = true;
                    jsonSchema.RequiredProperties.Add(p.Key);
                }
        }
    }
}
