/*
 * Interfaces for building entities from a JSON token or from a string. The generic form returns
 * the typed result, and the base form returns it as object.
 */
namespace Tallarel.nVision.Web.RestApi.Serialization.ToEntityConverters
{
    using Newtonsoft.Json;


    public interface IEntityFromPrimitiveConverter
    {
        object ConvertToObject(JsonReader reader, JsonSerializer serializer);
        object ConvertToObject(string input);
    }
    public interface IEntityFromPrimitiveConverter<out TTo> : IEntityFromPrimitiveConverter
    {
        TTo Convert(JsonReader reader, JsonSerializer serializer);
        TTo Convert(string input);
    }
}
