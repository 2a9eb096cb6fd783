/*
 * Single-object counterpart of JsonConditionArrayConverter for a BaseNewCondition. It creates
 * NewCondition<string[]> when "type" is exactly "TicketSource", compared case-sensitively, and
 * NewCondition otherwise; JsonAutomationConverter then populates the result.
 */
using System;
using Tallarel.Helpdesk.RestModels.New;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Automation
{
    public class JsonConditionConverter : JsonAutomationConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof (BaseNewCondition);
        }
        
        protected override object Create(JObject jsonObject)
        {
            if (jsonObject["type"].ToString() == "TicketSource")
            {
                return new NewCondition<string[]>();
            }

            return new NewCondition();
        }
    }
}
