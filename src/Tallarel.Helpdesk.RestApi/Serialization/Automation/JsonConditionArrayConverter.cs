/*
 * Reads a JSON array of automation conditions into a List<BaseNewCondition> before the base class
 * populates each element. Elements whose "type" is exactly "TicketSource" become
 * NewCondition<string[]>, and all others become a plain NewCondition.
 */
using System;
using Tallarel.Helpdesk.RestModels.New;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.Automation
{
    public class JsonConditionArrayConverter : JsonArrayConverter<BaseNewCondition>
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof (System.Collections.Generic.List<BaseNewCondition>);
        }
        
        protected override object Create(JToken jsonObject)
        {
            if (jsonObject["type"].ToString() == "TicketSource")
            {
                return new NewCondition<string[]>();
            }

            return new NewCondition();
        }
    }
}
