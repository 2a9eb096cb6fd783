/*
 * Reads JSON arrays of automation conditions or actions into lists whose elements have different
 * concrete classes. ReadJson loads the array and asks the subclass's Create for an empty instance
 * chosen from each element's type property. The serializer then populates that instance from the
 * same element. Writing is not supported, and the two subclasses differ only in the list type they
 * claim and how type maps to a class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.RestModels.New;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization
{
    public abstract class JsonAutomationArrayConverter<T> : JsonConverter where T : class
    {
        protected abstract object Create(JToken jsonObject);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null becomes an empty list rather than null.
            if (reader.Value == null && reader.TokenType == JsonToken.Null)
            {
                return new List<T>();
            }

            var jsonArray = JArray.Load(reader);

            return jsonArray
                .Select(jsonObject =>
                {
                    var target = Create(jsonObject.Value<JToken>()) as T;
                    // CreateReader builds a fresh reader over just this element, so Populate fills
                    // the chosen instance with that element's properties.
                    serializer.Populate(jsonObject.CreateReader(), target);
                    return target;
                })
                .ToList();
        }
    }

    public class JsonConditionArrayConverter : JsonAutomationArrayConverter<BaseNewCondition>
    {
        protected override object Create(JToken jsonObject)
        {
            // Only type TicketSource gets the string-array variant; every other condition type
            // gets the plain NewCondition.
            if (jsonObject["type"].ToString() == "TicketSource")
            {
                return new NewCondition<string[]>();
            }

            return new NewCondition();
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<BaseNewCondition>);
        }
    }

    public class JsonActionArrayConverter : JsonAutomationArrayConverter<BaseNewAction>
    {
        protected override object Create(JToken jsonObject)
        {
            switch (jsonObject["type"].ToString())
            {
                case "SendEmailNotification":
                    return new NewEmailAction();
                default:
                    return new NewAction();
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<BaseNewAction>);
        }
    }
}
