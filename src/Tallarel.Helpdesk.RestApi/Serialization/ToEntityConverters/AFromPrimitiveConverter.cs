/*
 * Base for primitive converters: ReadPrimitive deserializes the current JSON token as TPrimitive
 * via the given serializer.
 */
using Newtonsoft.Json;

namespace Tallarel.Helpdesk.RestApi.Serialization.ToEntityConverters
{
    public abstract class AFromPrimitiveConverter<TPrimitive>
    {
        protected TPrimitive ReadPrimitive(JsonReader reader, JsonSerializer serializer)
        {
            return (TPrimitive)serializer.Deserialize(reader, typeof(TPrimitive));
        }
    }
}
