/*
 * Drops query parameters whose schema is a reference to a component schema typed as object, and
 * leaves all other query parameters as they are.
 */
using JetBrains.Annotations;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

[UsedImplicitly]
internal sealed class RemoveEmptyQueryParametersOperationFilter
  : IOperationFilter
{
  public void Apply(
    OpenApiOperation operation,
    OperationFilterContext context)
  {
    // The matches are copied into a list first, so removing them from the operation's own
    // collection does not disturb the loop.
    var parametersToModify = operation.Parameters!
      .Where(x => x.In == ParameterLocation.Query && x.Schema is OpenApiSchemaReference)
      .ToList();

    if (parametersToModify.Count == 0)
      return;

    foreach (var parameterToModify in parametersToModify)
    {
      var schemaReferenceId = ((OpenApiSchemaReference)parameterToModify.Schema!).Reference.Id!;
      var isEmptyDictionaryOrArray = context.SchemaRepository.Schemas[schemaReferenceId].Type == JsonSchemaType.Object;

      if (isEmptyDictionaryOrArray == true)
      {
        operation.Parameters.Remove(parameterToModify);
      }
    }
  }
}
