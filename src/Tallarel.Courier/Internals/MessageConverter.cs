/*
 * Read-only Json.NET converter that turns a JSON object into the Message subtype named by its
 * "msg" field. It loads the object, parses that field case-insensitively as a MessageType, and
 * deserializes into the matching class with the same serializer. Most results then pass through
 * MessageValidator. A missing, unparsable or unhandled type raises InvalidMessage.
 */
using Tallarel.Courier.Internals.Exceptions;
using Tallarel.Courier.Internals.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Tallarel.Courier.Internals
{
    public class MessageConverter : JsonConverter
    {
        /// <summary>
        /// With CanWrite false, Json.NET serializes messages with its default handling, so
        /// WriteJson is not reached through these settings.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Message);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Create(JObject.Load(reader), serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        private Message Create(JObject jsonObject, JsonSerializer serializer)
        {
            if (jsonObject["msg"] == null)
                throw new InvalidMessage();

            // TryParse also accepts numeric text. A number matching no handled member falls
            // through the switch to the final throw.
            if (!Enum.TryParse(jsonObject.GetValue("msg").Value<string>(), true, out MessageType type))
                throw new InvalidMessage();

            switch (type)
            {
                case MessageType.Error:
                    return MessageValidator.Validate(jsonObject.ToObject<ErrorMessage>(serializer));
                case MessageType.Connect:
                    return MessageValidator.Validate(jsonObject.ToObject<ConnectMessage>(serializer));
                case MessageType.Connected:
                    // Connected is the one case returned without validation.
                    return jsonObject.ToObject<ConnectedMessage>(serializer);
                case MessageType.Failed:
                    return MessageValidator.Validate(jsonObject.ToObject<FailedMessage>(serializer));
                case MessageType.Ping:
                    return MessageValidator.Validate(jsonObject.ToObject<PingMessage>(serializer));
                case MessageType.Pong:
                    return MessageValidator.Validate(jsonObject.ToObject<PongMessage>(serializer));
                case MessageType.Method:
                    return MessageValidator.Validate(jsonObject.ToObject<MethodMessage>(serializer));
                case MessageType.Result:
                    return MessageValidator.Validate(jsonObject.ToObject<ResultMessage>(serializer));
            }

            throw new InvalidMessage();
        }
    }
}
