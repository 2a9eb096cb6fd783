/*
 * Adds a 401 response described as an unauthorized request to each operation whose controller or
 * action carries AuthorizeAttribute, as decided by HasAuthorize.
 */
using Tallarel.nVisionDotNet.Common.Api.Swagger.Extensions;
using JetBrains.Annotations;
using Microsoft.AspNetCore.Http;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

[UsedImplicitly]
internal sealed class UnauthorizedResponsesOperationFilter
  : IOperationFilter
{
  void IOperationFilter.Apply(
    OpenApiOperation operation,
    OperationFilterContext context)
  {
    if (context.ApiDescription.HasAuthorize())
      operation.Responses.Add($"{StatusCodes.Status401Unauthorized}",
        new OpenApiResponse
        {
          Description = "Unauthorized request"
        });
  }
}
