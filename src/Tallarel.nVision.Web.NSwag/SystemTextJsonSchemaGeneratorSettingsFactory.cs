/*
 * Builds NJsonSchema generator settings for OpenAPI 3 that write property names in camelCase and
 * enums as strings, flatten inheritance hierarchies and read XML documentation. The settings also
 * register the DateOnly and Tallarel schema processors. Each call creates a new settings object
 * with new processor instances, so separate calls do not share the Tallarel processor's
 * visited-schema set.
 */
using NJsonSchema;
using NJsonSchema.Generation;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Tallarel.nVision.Web.NSwag
{
    public static class SystemTextJsonSchemaGeneratorSettingsFactory
    {
        public static SystemTextJsonSchemaGeneratorSettings Create()
        {
            return new SystemTextJsonSchemaGeneratorSettings
            {
                SchemaType = SchemaType.OpenApi3,
                AllowReferencesWithProperties = true,
                GenerateAbstractProperties = false,
                FlattenInheritanceHierarchy = true,
                UseXmlDocumentation = true,
                SerializerOptions = new JsonSerializerOptions
                {
                    PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                    Converters =
                    {
                        new JsonStringEnumConverter()
                    }
                },
                SchemaProcessors =
                {
                    new DateOnlySchemaProcessor(),
                    new TallarelSchemaProcessor()
                }
            };
        }
    }
}
