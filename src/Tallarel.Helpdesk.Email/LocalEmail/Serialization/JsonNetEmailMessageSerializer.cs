/*
 * Converts outgoing emails to and from JSON text with Json.NET for the local email queue. One
 * serializer, built once with AutoSubmittedConverter added to its settings, handles both
 * directions, so stored text is read back with the same conversions it was written with.
 */
namespace Tallarel.Helpdesk.Email.LocalEmail.Serialization
{
    using System.IO;
    using System.Text;

    using Tallarel.Helpdesk.DomainCore.Email.Message;

    using Newtonsoft.Json;

    internal class JsonNetEmailMessageSerializer : IEmailMessageSerializer
    {
        private readonly JsonSerializer _serializer;

        public JsonNetEmailMessageSerializer()
        {
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(new AutoSubmittedConverter());

            this._serializer = JsonSerializer.Create(settings);
        }

        public string Serialize(OutgoingEmailMessage msg)
        {
            var builder = new StringBuilder();
            // StringWriter writes straight into the builder, so its text is complete once the
            // writer is flushed.
            using (var sw = new StringWriter(builder))
            {
                _serializer.Serialize(sw, msg);
                sw.Flush();
            }

            return builder.ToString();
        }

        public OutgoingEmailMessage Deserialize(string serializedOutgoingMessage)
        {
            OutgoingEmailMessage email;
            using (var jsonTextReader = new JsonTextReader(new StringReader(serializedOutgoingMessage)))
            {
                email = _serializer.Deserialize<OutgoingEmailMessage>(jsonTextReader);
            }

            return email;
        }
    }
}
