/*
 * Converts OutgoingEmailMessage to and from JSON text with Json.NET. Both directions use one
 * serializer that is created lazily and configured with an AutoSubmittedConverter.
 */
using Tallarel.Core.Domain.Model.Utils.Email;
using Newtonsoft.Json;
using System.IO;
using System.Text;

namespace Tallarel.Core.App.Helper.Email.Serialization
{
    public static class JsonNetEmailMessageSerializer
    {
        /// <summary>
        /// Starts as null. The first call to Init creates and stores the serializer, and later
        /// calls reuse the same instance.
        /// </summary>
        private static JsonSerializer _serializer;

        private static JsonSerializer Init()
        {
            if (_serializer == null)
            {
                var serializerSettings = new JsonSerializerSettings();
                // The converter is part of the shared settings, so serialization and
                // deserialization handle the AutoSubmitted data in the same way.
                serializerSettings.Converters.Add(new AutoSubmittedConverter());
                return (_serializer = JsonSerializer.Create(serializerSettings));
            }
            else
            {
                return _serializer;
            }
        }

        public static OutgoingEmailMessage Deserialize(this string serializedOutgoingMessage)
        {
            OutgoingEmailMessage msg;
            var serializer = Init();

            // Both readers are disposed once the single message has been read.
            using (var sr = new StringReader(serializedOutgoingMessage))
            using (var jtr = new JsonTextReader(sr))
            {
                msg = serializer.Deserialize<OutgoingEmailMessage>(jtr);
            }

            return msg;
        }

        public static string Serialize(this OutgoingEmailMessage msg)
        {
            var serializer = Init();
            var sb = new StringBuilder();
            using (var sw = new StringWriter(sb))
            {
                serializer.Serialize(sw, msg);
                // The writer is flushed before the StringBuilder is read, so all JSON written to
                // it is in the returned string.
                sw.Flush();
            }

            return sb.ToString();
        }
    }
}
