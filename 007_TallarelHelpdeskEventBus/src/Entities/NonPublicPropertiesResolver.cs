namespace Tallarel.Helpdesk.EventBus.Entities
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System.Reflection;

    public class NonPublicPropertiesResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            var property1 = member as PropertyInfo;
            if (property1 != null)
            {
                // Any getter or setter counts, including non-public ones, so properties with
                // protected or internal setters are still read and filled.
                property.Readable = property1.GetMethod != null;
                property.Writable = property1.SetMethod != null;
            }

            return property;
        }
    }
}
