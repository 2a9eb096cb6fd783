/*
 * Picks the concrete condition type for each element of a JSON condition list. Elements whose type
 * is exactly "TicketSource" become NewSourceCondition, and all others become NewMultipleCondition.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.RestModels.New;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.ServiceLevelAgreement
{
    public class JsonMetricConditionArrayConverter : JsonArrayConverter<NewMetricCondition>
    {
        public override bool CanConvert(System.Type objectType)
        {
            return objectType == typeof (List<NewMetricCondition>);
        }

        protected override object Create(JToken jsonObject)
        {
            // The comparison is ordinal and case-sensitive, so any other value, including an
            // unknown one, falls through to NewMultipleCondition.
            if (jsonObject["type"].ToString() == "TicketSource")
            {
                return new NewSourceCondition();
            }

            return new NewMultipleCondition();
            
        }
    }
}
