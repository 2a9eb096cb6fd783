/*
 * Wraps Newtonsoft.Json with four static settings objects shared by all instances. Typed output
 * writes a $type for every object, and reading honours a $type where the JSON has one. The two
 * clean settings use camelCase names, and one of them also drops null values. An instance may
 * carry a date format, made with WithDateFormat. Only SerializeClean uses it, building new
 * settings on each call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Tallarel.Helpdesk.JsonSerialization
{
    public class JsonObjectSerializer : IJsonObjectSerializer
    {
        private static readonly JsonSerializerSettings WithTypes = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects
        };

        /// <summary>
        /// TypeNameHandling.Auto makes Json.NET create the type named by a $type in the JSON, and
        /// otherwise the requested type.
        /// </summary>
        private static readonly JsonSerializerSettings Reading = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        private static readonly JsonSerializerSettings Clean = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        /// <summary>
        /// NullValueHandling.Ignore leaves out properties whose value is null; values such as 0 or
        /// false are still written.
        /// </summary>
        private static readonly JsonSerializerSettings CleanWithoutNulls = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };

        private readonly string _dateFormat;

        public JsonObjectSerializer()
        {
        }

        private JsonObjectSerializer(string dateFormat)
        {
            _dateFormat = dateFormat;
        }

        public IJsonObjectSerializer WithDateFormat(string dateFormat)
        {
            // Returns a new instance and leaves this one unchanged. The public constructor leaves
            // the date format null.
            return new JsonObjectSerializer(dateFormat);
        }

        public string SerializeWithTypes(object value)
        {
            return JsonConvert.SerializeObject(value, WithTypes);
        }

        public T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Reading);
        }

        public string SerializeClean(object value)
        {
            return _dateFormat == null
                ? JsonConvert.SerializeObject(value, Clean)
                : JsonConvert.SerializeObject(value, new JsonSerializerSettings { ContractResolver = Clean.ContractResolver, DateFormatString = _dateFormat });
        }

        public string SerializeCleanWithoutIgnoredProperties(object value)
        {
            // Any date format set through WithDateFormat is not applied here.
            return JsonConvert.SerializeObject(value, CleanWithoutNulls);
        }
    }
}
