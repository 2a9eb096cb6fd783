/*
 * Stops route values from appearing twice in the generated document. For each operation, query
 * parameters and request-body properties whose names match a path parameter, ignoring case, are
 * dropped, and their schema and description move onto the path parameter. Body properties can't be
 * cut from the shared component schema at that point, so their names go into a static map keyed by
 * document and schema id. The document pass, which runs after the operations are generated, then
 * removes them and deletes any schema left with no properties.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using JetBrains.Annotations;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;
using List = System.Collections.Generic.List<string>;

namespace Tallarel.nVisionDotNet.Common.Api.Swagger.OperationFilters;

[UsedImplicitly]
internal sealed class RemovePropertiesDuplicatedInPathOperationFilter
  : IOperationFilter,
    IDocumentFilter
{
  /// <summary>
  /// The outer key is the document name and the inner key is the component schema id; the value is
  /// the list of property names to remove from that schema.
  /// </summary>
  private static readonly ConcurrentDictionary<string, Dictionary<string, List>>
    ObjectSchemaPropertiesToRemove = new();

  public void Apply(
    OpenApiOperation operation,
    OperationFilterContext context)
  {
    var parametersInPath = operation.Parameters!.Where(x => x.In == ParameterLocation.Path).ToList();

    if (parametersInPath.Count == 0)
      return;

    RemoveFromBody(operation, context, parametersInPath);
    RemoveFromQuery(operation, parametersInPath);
  }

  public void Apply(
    OpenApiDocument swaggerDoc,
    DocumentFilterContext context)
  {
    if (!ObjectSchemaPropertiesToRemove.TryGetValue(context.DocumentName, out var schemas))
      return;

    foreach (var (schemaReferenceId, propertyNamesToRemove) in schemas)
    {
      if (!swaggerDoc.Components.Schemas.TryGetValue(schemaReferenceId,
        out var schema)) continue;

      foreach (var propertyNameToRemove in propertyNamesToRemove)
      {
        // Required is cleaned as well, so the schema doesn't demand a property it no longer
        // declares.
        schema.Properties.Remove(propertyNameToRemove);
        schema.Required.Remove(propertyNameToRemove);
      }

      if (schema.Properties.Any() == false)
        swaggerDoc.Components.Schemas.Remove(schemaReferenceId);
    }
  }

  private static void RemoveFromBody(
    OpenApiOperation operation,
    OperationFilterContext context,
    IReadOnlyCollection<IOpenApiParameter> parametersInPath)
  {
    ApplyForEachRequestBodySchema(operation, context, (schemaReferenceId, schema) =>
    {
      var propertiesToRemove = new List();

      foreach (var (propertyName, propertySchema) in schema.Properties)
      {
        if (TryMatchParameter(parametersInPath, propertyName, out var inPath))
        {
          propertiesToRemove.Add(propertyName);
          MergeOriginalConstraints(inPath, propertySchema);
        }
      }

      // When every body property duplicates a path parameter, for example a body holding only Id
      // under a route with {id}, the whole request body is dropped.
      if (schema.Properties.Keys.Except(propertiesToRemove).Any() == false)
        operation.RequestBody = null;

      // A later operation that uses the same schema overwrites its entry, so the last list
      // recorded for a schema in a document is the one applied.
      ObjectSchemaPropertiesToRemove.AddOrUpdate(context.DocumentName,
        new Dictionary<string, List> { { schemaReferenceId, propertiesToRemove } }, (_, schemas) =>
        {
          schemas[schemaReferenceId] = propertiesToRemove;
          return schemas;
        });
    });
  }

  private static void RemoveFromQuery(
    OpenApiOperation operation,
    IReadOnlyCollection<IOpenApiParameter> parametersInPath)
  {
    var parameters = operation.Parameters!
      .Where(t => t.In == ParameterLocation.Query)
      .ToList();

    foreach (var queryParameter in parameters)
    {
      if (TryMatchParameter(parametersInPath, queryParameter.Name!, out var inPath))
      {
        // The removal acts on the operation's collection while the loop walks the copied list.
        operation.Parameters!.Remove(queryParameter);
        MergeOriginalConstraints(inPath, queryParameter);
      }
    }
  }

  private static void MergeOriginalConstraints(
    IOpenApiParameter inPath,
    IOpenApiSchema parameter)
  {
    if (inPath is OpenApiParameter openApiParameter)
      openApiParameter.Schema = parameter;

    // The description is copied even when it is null, which replaces any description the path
    // parameter had.
    inPath.Description = parameter.Description;
  }

  private static void MergeOriginalConstraints(
    IOpenApiParameter inPath,
    IOpenApiParameter parameter)
  {
    if (inPath is OpenApiParameter openApiParameter)
      openApiParameter.Schema = parameter.Schema;

    inPath.Description = parameter.Description;
  }

  private static bool TryMatchParameter(
    IEnumerable<IOpenApiParameter> parametersInPath,
    string parameterName,
    [NotNullWhen(true)]
    out IOpenApiParameter? inPath)
  {
    // SingleOrDefault throws when two path parameters differ only in case.
    inPath = parametersInPath.SingleOrDefault(x => string.Equals(x.Name, parameterName,
      StringComparison.OrdinalIgnoreCase));

    return inPath is not null;
  }

  private static void ApplyForEachRequestBodySchema(
    OpenApiOperation operation,
    OperationFilterContext context,
    Action<string, IOpenApiSchema> action)
  {
    if (operation.RequestBody?.Content?.Any() is not true)
      return;

    // A content schema that is not a reference yields a null id and is skipped below.
    var references = operation.RequestBody.Content.Values.Select(x => (x.Schema as OpenApiSchemaReference)?.Reference?.Id).Distinct();

    foreach (var schemaReferenceId in references)
    {
      // Distinct has already merged content types that share one schema id, so each schema is
      // handled once; ids that are missing from the repository are skipped.
      if (schemaReferenceId.IsNullOrEmpty() == false)
        if (context.SchemaRepository.Schemas.TryGetValue(schemaReferenceId, out var schema))
          action(schemaReferenceId, schema);
    }
  }
}
