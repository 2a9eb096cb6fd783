/*
 * Json.NET contract resolver that lets a property be read or written whenever it has a getter or
 * setter of any visibility, so properties with private or protected setters are still filled on
 * deserialization.
 */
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

            var propertyInfo = member as PropertyInfo;
            if (propertyInfo != null)
            {
                property.Readable = propertyInfo.GetMethod != null;
                property.Writable = propertyInfo.SetMethod != null;
            }

            return property;
        }
    }
}
