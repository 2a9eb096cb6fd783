/*
 * Deserializes a single NewMetricCondition in three steps: it reads the JSON into a JObject,
 * chooses the concrete subtype from its type property, and then lets the serializer fill that
 * instance. Writing is not supported.
 */
using System;
using Tallarel.Helpdesk.RestModels.New;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.ServiceLevelAgreement
{
    public class JsonMetricConditionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(NewMetricCondition);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Buffering the whole object lets Create inspect type before any property is consumed.
            // Populate then replays the object through a fresh reader.
            JObject jsonObject = JObject.Load(reader);
            object target = Create(jsonObject);
            serializer.Populate(jsonObject.CreateReader(), target);

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Virtual, so a subclass can add further type mappings.
        /// </summary>
        protected virtual object Create(JObject jsonObject)
        {
            if (jsonObject["type"].ToString() == "TicketSource")
            {
                return new NewSourceCondition();
            }

            return new NewMultipleCondition();
        }
    }
}
