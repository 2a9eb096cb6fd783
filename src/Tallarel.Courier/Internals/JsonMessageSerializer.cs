/*
 * Converts protocol messages to and from JSON with one shared settings object. That object
 * camel-cases property names, writes enums as camel-cased strings, and uses MessageConverter to
 * pick the concrete Message subtype on read. Parameters and results arrive loosely typed and are
 * converted afterwards to requested types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Courier.Internals.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Tallarel.Courier.Internals
{
    internal class JsonMessageSerializer
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = new List<JsonConverter>
            {
                new Newtonsoft.Json.Converters.StringEnumConverter
                {
                    CamelCaseText = true
                },
                new MessageConverter()
            }
        };

        //static variable being cached
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        public Message Deserialize(string message)
        {
            return JsonConvert.DeserializeObject<Message>(message, Settings);
        }

        public object[] DeserializeParams(IEnumerable<object> parameters, IEnumerable<Type> paramTypes)
        {
            // Zip pairs each value with the type at the same position and stops at the shorter
            // sequence. For example, three values with two types give a two-element array.
            return parameters.Zip(paramTypes, Deserialize).ToArray();
        }

        public object DeserializeResult(object result, Type resultType)
        {
            return Deserialize(result, resultType);
        }

        public string Serialize(Message message)
        {
            return JsonConvert.SerializeObject(message, Settings);
        }

        private object Deserialize(object value, Type valueType)
        {
            if (value == null)
                return null;

            //if the types match, just return the value
            if (valueType == value.GetType())
                return value;

            //if the value is a jtoken, we can just convert it
            if (value is Newtonsoft.Json.Linq.JToken)
                return ((Newtonsoft.Json.Linq.JToken)value).ToObject(valueType, Serializer);

            //otherwise serialize and deserialize again
            return JsonConvert.DeserializeObject(JsonConvert.SerializeObject(value,Settings),valueType, Settings);
        }
    }
}
