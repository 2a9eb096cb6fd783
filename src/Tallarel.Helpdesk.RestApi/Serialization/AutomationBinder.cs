/*
 * A Nancy model binder that reads the raw request body and deserializes automation models with
 * Json.NET. New automations use converters that pick a concrete condition or action class from
 * each object's type property. Updates use array and property-updater converters and take their id
 * from the route. The converter base class buffers each object as a JObject so that its type can
 * be checked before the instance is created and filled.
 */
using System;
using System.IO;
using Tallarel.Helpdesk.RestApi.Responses;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Update;
using Nancy;
using Nancy.ModelBinding;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization
{
    public class AutomationBinder : IModelBinder
    {
        public object Bind(NancyContext context, Type modelType, object instance, BindingConfig configuration, params string[] blackList)
        {
            // The whole body is read into a string at once; disposing the reader also disposes the
            // request body stream.
            using (StreamReader streamReader = new StreamReader(context.Request.Body))
            {
                string requestBody = streamReader.ReadToEnd();
                if (modelType == typeof(NewAutomation))
                {
                    return JsonConvert.DeserializeObject<NewAutomation>(requestBody, new JsonConditionConverter(), new JsonActionConverter());
                }
                else if (modelType == typeof(AutomationUpdate))
                {
                    AutomationUpdate updateAutomation = JsonConvert.DeserializeObject<AutomationUpdate>(requestBody,
                        new JsonConditionArrayConverter(), new JsonActionArrayConverter(),
                        new PropertyUpdaterJsonConverter());
                    // The id always comes from the route parameter "id" and overwrites any id
                    // given in the body.
                    updateAutomation.Id = context.Parameters["id"].ToString();
                    return updateAutomation;
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
        }

        public bool CanBind(Type modelType)
        {
            return modelType == typeof(NewAutomation) || modelType == typeof(AutomationUpdate);
        }
    }

    /// <summary>
    /// Base for read-only converters: WriteJson throws, so subclasses only deserialize.
    /// </summary>
    public abstract class JsonAutomationConverter : JsonConverter
    {
        protected abstract object Create(JObject jsonObject);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The reader only moves forward, so the object is buffered first. Create inspects the
            // buffer, then Populate fills the chosen instance through a second reader over the
            // same JObject.
            var jsonObject = JObject.Load(reader);
            var target = Create(jsonObject);
            serializer.Populate(jsonObject.CreateReader(), target);
            return target;
        }
    }

    public class JsonConditionConverter : JsonAutomationConverter
    {
        protected override object Create(JObject jsonObject)
        {
            // A TicketSource condition carries an array of sources; every other one is a NewCondition.
            if (jsonObject["type"].ToString() == "TicketSource")
            {
                return new NewCondition<string[]>();
            }

            return new NewCondition();
        }

        public override bool CanConvert(Type objectType)
        {
            // Matches only the exact declared type BaseNewCondition, so members declared as a
            // subclass are read without this converter.
            return objectType == typeof(BaseNewCondition);
        }
    }

    public class JsonActionConverter : JsonAutomationConverter
    {
        protected override object Create(JObject jsonObject)
        {
            // If the type property is missing, the indexer returns null and ToString throws; the
            // condition converter behaves the same way.
            var actionName = jsonObject["type"].ToString();
            // For example, type "SendEmailNotification" gives a NewEmailAction, while any other
            // value, including an unknown one, gives a plain NewAction.
            switch (actionName)
            {
                case "SendEmailNotification":
                    return new NewEmailAction();
                default:
                    return new NewAction();
            }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(BaseNewAction);
        }
    }
}
