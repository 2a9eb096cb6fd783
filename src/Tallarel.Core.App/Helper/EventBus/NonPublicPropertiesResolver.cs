/*
 * A Json.NET contract resolver with two changes. Object members are no longer treated as required.
 * A property counts as readable or writable whenever it has a getter or a setter of any
 * visibility, so properties with private setters can still be populated during deserialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Reflection;


namespace Tallarel.Core.App.Helper.EventBus
{
    public class NonPublicPropertiesResolver : DefaultContractResolver
    {
        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            // With Required.Default, a member missing from the JSON does not cause deserialization
            // to fail.
            contract.ItemRequired = Required.Default;
            return contract;
        }

        protected override JsonProperty CreateProperty(
            MemberInfo member,
            MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);
            if (member is PropertyInfo propertyInfo)
            {
                // GetMethod and SetMethod also return non-public accessors. This lets a private
                // set be used when reading JSON.
                prop.Readable = (propertyInfo.GetMethod != null);
                prop.Writable = (propertyInfo.SetMethod != null);
            }
            return prop;
        }
    }
}
