/*
 * Reads a JSON array of view conditions into a List<NewBaseViewCondition>. It parses each
 * element's "subject" as a Subject name, ignoring case, and passes the class choice to
 * JsonViewConditionConverter.CreateViewConditionObject, so both converters share one mapping.
 */
using System;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using Tallarel.Helpdesk.RestModels.New;
using Newtonsoft.Json.Linq;

namespace Tallarel.Helpdesk.RestApi.Serialization.CustomFiltering
{
    public class JsonViewConditionArrayConverter : JsonArrayConverter<NewBaseViewCondition>
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(System.Collections.Generic.List<NewBaseViewCondition>);
        }

        protected override object Create(JToken jsonObject)
        {
            var subject = (Subject)Enum.Parse(typeof(Subject), jsonObject["subject"].ToString(), true);
            return JsonViewConditionConverter.CreateViewConditionObject(subject);
        }
    }
}
