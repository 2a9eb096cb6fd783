/*
 * Chooses the concrete email notification argument class for a BaseEmailNotificationArgument JSON
 * object from its "type" string, and JsonAutomationConverter then fills that instance from the
 * same JSON. Four recipient kinds are mapped, and ToUsers builds the int-typed generic variant.
 */
using System;
using Tallarel.Helpdesk.RestModels.New;
using Tallarel.Helpdesk.RestModels.Resources;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Automation
{
    public class JsonEmailNotificationActionArgumentConverter : JsonAutomationConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(BaseEmailNotificationArgument);
        }

        protected override object Create(JObject jsonObject)
        {
            // Matching is case-sensitive, so "toRequester" reaches the default branch.
            switch (jsonObject["type"].ToString())
            {
                case "ToAddresses":
                    return new ToAddressesEmailNotificationArgument();
                case "ToRequester":
                    return new ToRequesterEmailNotificationArgument();
                case "ToAssignee":
                    return new ToAssigneeEmailNotificationArgument();
                case "ToUsers":
                    return new ToUsersEmailNotificationArgument<int>();
                default:
                    return new NewAction();
            }
        }
    }
}
