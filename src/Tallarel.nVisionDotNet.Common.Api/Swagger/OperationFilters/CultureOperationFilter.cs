using System.Linq;
using System.Text.Json.Nodes;
using Swashbuckle.AspNetCore.SwaggerGen;
using Microsoft.OpenApi;
using Microsoft.Net.Http.Headers;
using Tallarel.nVisionDotNet.Common.App;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

/// <summary>
/// Operation filter that injects the Accept-Language header parameter with locale.
/// </summary>
internal sealed class CultureOperationFilter : IOperationFilter
{
    /// <summary>
    /// Applies the Accept-Language header parameter to the operation.
    /// </summary>
    /// <param name="operation">The operation to modify.</param>
    /// <param name="context">The operation filter context.</param>
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // A missing parameter list is created first so the Add below cannot fail on operations
        // that declare no parameters.
        if (operation.Parameters is null)
            operation.Parameters = [];

        // The header is always optional and its allowed values come from Culture.All, so adding a
        // culture there widens the documented choices without touching this filter.
        operation.Parameters.Add(new OpenApiParameter
        {
            In = ParameterLocation.Header,
            Name = HeaderNames.AcceptLanguage,
            Description = "Languages",
            Required = false,
            Schema = new OpenApiSchema
            {
                Type = JsonSchemaType.String,
                Enum = Culture.All.Select(c => (JsonNode)c).ToList()
            }
        });
    }
}
