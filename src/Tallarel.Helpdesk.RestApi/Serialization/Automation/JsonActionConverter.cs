/*
 * Picks the concrete automation action class for one JSON object from its "type" string, so that
 * deserializing a BaseNewAction gives a typed action. JsonAutomationConverter loads the object,
 * calls Create, then populates the result.
 */
using System;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources;
using Tallarel.Helpdesk.RestModels.Resources.Automation;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Automation
{
    public class JsonActionConverter : JsonAutomationConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Only the exact BaseNewAction type is claimed; lists of actions and subclasses are
            // not handled here.
            return objectType == typeof (BaseNewAction);
        }
        
        protected override object Create(JObject jsonObject)
        {
            switch (jsonObject["type"].ToString())
            {
                case "SendEmailNotification":
                    return new NewAction<EmailData>();
                // Internal and public comments differ only in the type string; both get the same
                // NewAction<AddCommentArgument>.
                case "AddTicketInternalComment":
                    return new NewAction<AddCommentArgument>();
                case "AddTicketPublicComment":
                    return new NewAction<AddCommentArgument>();
                case "AddTicketWatcher":
                    return new NewAddTicketWatcherAction();
                // Any unrecognised type string, compared case-sensitively, falls back to the plain
                // NewAction rather than failing.
                default:
                    return new NewAction();
            }
        }
    }
}
