using System.Net;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

/// <summary>
/// Adds default HTTP 204 responses to hub operations that don't otherwise declare responses.
/// </summary>
internal sealed class HubDefaultResponseOperationFilter : IOperationFilter
{
    /// <summary>
    /// Applies a default 204 response to hub operations without explicit responses.
    /// </summary>
    /// <param name="operation">The operation to modify.</param>
    /// <param name="context">The operation filter context.</param>
    public void Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        // Add default 204 response for hub methods that don't return meaningful responses
        if (!operation.Responses.Any())
        {
            ((Dictionary<string, IOpenApiResponse>)operation.Responses).Add(((int)HttpStatusCode.NoContent).ToString(), new OpenApiResponse
            {
                Description = "Default hub response"
            });
        }
    }
}
