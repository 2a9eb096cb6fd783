/*
 * Rewrites the schema generated for DateOnly values as a nullable string in the "date" format with
 * a sample value, and leaves the schema of every other type as it is.
 */
using System;
using Tallarel.Core.App;
using NJsonSchema.Generation;

namespace Tallarel.nVision.Web.NSwag
{
    public class DateOnlySchemaProcessor : ISchemaProcessor
    {
        public void Process(SchemaProcessorContext context)
        {
            if (context.ContextualType.OriginalType == typeof(DateOnly))
            {
                context.Schema.Type = NJsonSchema.JsonObjectType.String;
                context.Schema.Format = "date";
                context.Schema.IsNullableRaw = true;
                context.Schema.Example = "2024-05-26";
            }
        }
    }
}
