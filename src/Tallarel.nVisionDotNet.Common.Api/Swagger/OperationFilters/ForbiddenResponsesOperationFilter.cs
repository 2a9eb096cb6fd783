using System.Net;
using Microsoft.AspNetCore.Authorization;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

/// <summary>
/// Adds HTTP 403 Forbidden response to operations with <see cref="AuthorizeAttribute"/> policies.
/// </summary>
internal sealed class ForbiddenResponsesOperationFilter : IOperationFilter
{
    /// <summary>
    /// Applies the 403 response to operations with authorization policies.
    /// </summary>
    /// <param name="operation">The operation to modify.</param>
    /// <param name="context">The operation filter context.</param>
    void IOperationFilter.Apply(OpenApiOperation operation, OperationFilterContext context)
    {
        var authAttrs = context.MethodInfo.GetCustomAttributes(true)
            .OfType<AuthorizeAttribute>()
            .ToList();

        // Actions with no authorize attribute get no 403 entry.
        if (!authAttrs.Any())
        {
            return;
        }

        // Collect named policies (e.g. "Domain", "Preferences")
        var policies = authAttrs
            .Where(a => !string.IsNullOrWhiteSpace(a.Policy))
            .Select(a => a.Policy)
            .Distinct()
            .ToList();

        // An authorize attribute that names no policy, such as a roles-only or bare one, adds no
        // 403; only named policies do.
        if (!policies.Any())
        {
            return;
        }

        ((Dictionary<string, IOpenApiResponse>)operation.Responses).TryAdd(((int)HttpStatusCode.Forbidden).ToString(), new OpenApiResponse
        {
            Description = "Forbidden request. Required policy: " + string.Join(", ", policies)
        });
    }
}
