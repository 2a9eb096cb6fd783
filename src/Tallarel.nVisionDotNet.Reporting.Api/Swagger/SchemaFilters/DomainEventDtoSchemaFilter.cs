/*
 * Rewrites the Swagger schema of EventLogDto so that its Data property is documented as a oneOf
 * over every concrete class implementing IDomainEventDto in that interface's assembly. Other
 * types, and schemas without properties, are left unchanged.
 */
using System.Reflection;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs;
using Tallarel.nVisionDotNet.Reporting.Contracts.EventLogs.Events;
using Microsoft.OpenApi;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Tallarel.nVisionDotNet.Reporting.Api.Swagger.SchemaFilters;

public class DomainEventDtoSchemaFilter : ISchemaFilter
{
    public void Apply(IOpenApiSchema schema, SchemaFilterContext context)
    {
        if (context.Type == typeof(EventLogDto) && schema.Properties != null)
        {
            // The serializer may camel-case property keys, so the name is matched
            // case-insensitively. When nothing matches, FirstOrDefault yields a default pair whose
            // Value is null, which the next check relies on.
            var dataPropertyEntry = schema.Properties.FirstOrDefault(c => 
                string.Equals(c.Key, nameof(EventLogDto.Data), StringComparison.InvariantCultureIgnoreCase));
            
            if (dataPropertyEntry.Value != null)
            {
                var dataObjectSchemas = new List<IOpenApiSchema>();
                var domainEventTypes = GetDomainEventTypes();
                foreach (var type in domainEventTypes)
                {
                    // Generating through the shared repository registers each event type's schema,
                    // so the union can refer to them.
                    var generatedSchema = context.SchemaGenerator.GenerateSchema(type, context.SchemaRepository);
                    if (generatedSchema != null)
                        dataObjectSchemas.Add(generatedSchema);
                }

                if (dataObjectSchemas.Any())
                {
                    var unionSchema = new OpenApiSchema
                    {
                        Type = JsonSchemaType.Object,
                        OneOf = dataObjectSchemas,
                    };
                    
                    // Removing and then re-adding under the same key replaces the generated Data
                    // schema with the union.
                    schema.Properties.Remove(dataPropertyEntry.Key);
                    schema.Properties.Add(dataPropertyEntry.Key, unionSchema);
                }
            }
        }
    }

    private List<Type> GetDomainEventTypes()
    {
        var interfaceType = typeof(IDomainEventDto);
        // This scans every type in the assembly on each call, which happens each time
        // EventLogDto's schema is generated.
        return interfaceType.Assembly.GetTypes()
            .Where(t => interfaceType.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
            .ToList();
    }
}
