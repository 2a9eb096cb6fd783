using System.Reflection;
using Swashbuckle.AspNetCore.SwaggerGen;
using Microsoft.OpenApi;
using Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

/// <summary>
/// Marks nullable properties as nullable in the schema by unioning type with JsonSchemaType.Null and wrapping references when needed.
/// </summary>
internal sealed class MakeNullableRequiredSchemaFilter : ISchemaFilter
{
    /// <summary>
    /// Applies nullable markers to schema properties that are defined as nullable in the source type.
    /// </summary>
    /// <param name="schema">The schema to modify.</param>
    /// <param name="context">The schema filter context.</param>
    public void Apply(IOpenApiSchema schema, SchemaFilterContext context)
    {
        // Only object schemas with properties are handled; simple types and arrays carry no
        // per-property nullability.
        if (schema.Properties is null || context.Type is null || context.Type.IsSimpleType() || context.Type.IsArray)
        {
            return;
        }

        // Required names are lowercased so the property match below ignores casing differences
        // between the schema and the CLR names.
        var requiredSet = schema.Required?
            .Select(x => x.ToLowerInvariant())
            .ToHashSet() ?? [];

        foreach (var prop in context.Type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            var jsonPropertyName = prop.Name.ToLowerInvariant();

            var schemaProp = schema.Properties.FirstOrDefault(x => string.Compare(x.Key, jsonPropertyName, StringComparison.InvariantCultureIgnoreCase) == 0);
            if (schemaProp.Value is null)
            {
                continue;
            }

            // Only properties that are both required and nullable are changed; an optional
            // property can already be absent.
            if (!requiredSet.Contains(jsonPropertyName) || !prop.IsNullableProperty())
            {
                continue;
            }

            // A reference cannot carry its own type, so it is wrapped in allOf next to a null type
            // instead of being edited in place, which would change every use of the shared schema.
            if (schemaProp.Value is OpenApiSchemaReference referenceSchema)
            {
                schema.Properties[schemaProp.Key] = new OpenApiSchema
                {
                    Type = JsonSchemaType.Null,
                    AllOf = [referenceSchema]
                };
                continue;
            }

            if (schemaProp.Value is OpenApiSchema concreteSchema)
            {
                concreteSchema.Type = (concreteSchema.Type ?? JsonSchemaType.Null) | JsonSchemaType.Null;
            }
        }
    }
}
