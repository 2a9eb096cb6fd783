/*
 * Reads a JSON array of automation actions into a List<BaseNewAction>. It picks each element's
 * concrete class from its "type" property, and the base JsonArrayConverter then fills every
 * instance from that element's JSON. The type mapping matches the single-object
 * JsonActionConverter case for case.
 */
using System;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Automation
{
    public class JsonActionArrayConverter : JsonArrayConverter<BaseNewAction>
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(System.Collections.Generic.List<BaseNewAction>);
        }

        protected override object Create(JToken jsonObject)
        {
            // An element without a "type" property makes the indexer return null, so ToString
            // throws before any object is built.
            switch (jsonObject["type"].ToString())
            {
                case "SendEmailNotification":
                    return new NewAction<EmailData>();
                case "AddTicketInternalComment":
                    return new NewAction<AddCommentArgument>();
                case "AddTicketPublicComment":
                    return new NewAction<AddCommentArgument>();
                case "AddTicketWatcher":
                    return new NewAddTicketWatcherAction();
                default:
                    return new NewAction();
            }
        }
    }
}
