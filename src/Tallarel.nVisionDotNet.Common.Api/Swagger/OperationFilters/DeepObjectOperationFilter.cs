/*
 * Rewrites an operation's query parameters so that those bound from one complex object appear as a
 * single deepObject parameter. It also marks top-level int? query parameters as nullable. Apply
 * uses TryParseRootName to find the shared prefix of dotted or indexed parameter names, removes
 * the individual parameters with that prefix, and adds one parameter whose schema is generated for
 * the object's type. MarkNullable is applied to that schema, and to the int? parameters after the
 * loop.
 */
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;
using Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

/// <summary>
/// Transforms query string parameters bound to objects into OpenAPI 3.1 style deepObject definitions.
/// </summary>
/// <example>
/// GET /api/members?filter.name=John&filter.age=30
/// Converts complex query parameters into a single filter parameter with deepObject style serialization.
/// </example>
internal sealed class DeepObjectOperationFilter : IOperationFilter
{
    /// <inheritdoc />
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        if (operation is null)
        {
            throw new ArgumentNullException(nameof(operation));
        }

        if (context is null)
        {
            throw new ArgumentNullException(nameof(context));
        }

        var paramDescriptions = context.ApiDescription.ParameterDescriptions;
        // Each prefix is handled once, but it is recorded only after its type checks pass. A later
        // description with the same prefix can still succeed if an earlier one was skipped.
        var processedParameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var paramQuery = paramDescriptions.Where(x => x.Source == BindingSource.Query);

        foreach (var description in paramQuery)
        {
            // Only names like "filter.name" or "items[0]" qualify; a plain name such as "page" is
            // skipped here.
            if (!TryParseRootName(description.Name, out var rootName))
                continue;

            if (processedParameters.Contains(rootName))
                continue;

            // Matches the prefix, ignoring case, against property names of the action's parameter
            // types, e.g. a "Filter" property for "filter". Failing that, it uses the type that
            // contains the bound property.
            var modelType = context.MethodInfo.GetParameters().SelectMany(p => p.ParameterType.GetProperties()).FirstOrDefault(p => string.Compare(p.Name, rootName, StringComparison.InvariantCultureIgnoreCase) == 0)?.PropertyType ??
                            description.ModelMetadata?.ContainerType;

            if (modelType is null || modelType.IsSimpleType())
                continue;

            // The description's own type must be simple, e.g. string for "filter.name"; otherwise
            // this description is skipped.
            var underlyingType = description.Type ?? description.ModelMetadata?.ModelType;
            if (underlyingType is null || !underlyingType.IsSimpleType())
                continue;

            processedParameters.Add(rootName);

            var propertyParams = operation.Parameters
                .Where(p => p.Name.StartsWith(rootName + ".", StringComparison.OrdinalIgnoreCase) ||
                            p.Name.StartsWith(rootName + "[", StringComparison.OrdinalIgnoreCase))
                .ToList();

            var targetName = rootName;
            // Takes the prefix from the first matched parameter, so its casing is kept even if it
            // differs from the description's, since matching ignores case.
            if (TryParseRootName(propertyParams.FirstOrDefault()?.Name, out var explodeName))
            {
                targetName = explodeName;
            }

            // Remove individual query parameters for nested properties
            foreach (var param in propertyParams)
            {
                operation.Parameters.Remove(param);
            }

            // MarkNullable changes only a concrete OpenApiSchema; any other IOpenApiSchema the
            // generator returns, such as a reference, is added unchanged.
            var schema = MarkNullable(context.SchemaGenerator.GenerateSchema(modelType, context.SchemaRepository));
            var deepObjectParameter = new OpenApiParameter
            {
                Name = targetName,
                In = ParameterLocation.Query,
                Required = false,
                Schema = schema,
                Style = ParameterStyle.DeepObject,
                Explode = true
            };

            operation.Parameters.Add(deepObjectParameter);
        }

        MarkSimpleNullableIntParameters(operation, paramDescriptions);
    }

    private static void MarkSimpleNullableIntParameters(OpenApiOperation operation, IList<ApiParameterDescription> paramDescriptions)
    {
        foreach (var paramDesc in paramDescriptions.Where(x => x.Source == BindingSource.Query))
        {
            if (paramDesc.Name.Contains('.') || paramDesc.Name.Contains('['))
            {
                continue;
            }

            var paramType = paramDesc.Type ?? paramDesc.ModelMetadata?.ModelType;
            // Only int? qualifies; plain int and other nullable types keep their generated schema.
            if (paramType is null || paramType != typeof(int?))
            {
                continue;
            }

            var parameter = operation.Parameters.FirstOrDefault(p =>
                string.Equals(p.Name, paramDesc.Name, StringComparison.OrdinalIgnoreCase) &&
                p.In == ParameterLocation.Query) as OpenApiParameter;

            if (parameter?.Schema != null)
            {
                parameter.Schema = MarkNullable(parameter.Schema);
            }
        }
    }

    private static IOpenApiSchema MarkNullable(IOpenApiSchema schema)
    {
        if (schema is OpenApiSchema concreteSchema)
        {
            // Null is OR-ed into the type flags: String becomes String|Null, and a schema with no
            // type becomes just Null.
            concreteSchema.Type = (concreteSchema.Type ?? JsonSchemaType.Null) | JsonSchemaType.Null;
        }

        return schema;
    }

    private static bool TryParseRootName(string? name, [NotNullWhen(true)] out string? rootName)
    {
        rootName = null;
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // Cuts at whichever of '.' or '[' comes first: "filter.name" gives "filter", and
        // "items[0].id" gives "items".
        int dotIndex = name.IndexOfAny(['.', '[']);
        if (dotIndex == -1)
        {
            return false;
        }

        rootName = name.Substring(0, dotIndex);
        return true;
    }
}
