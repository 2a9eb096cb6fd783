/*
 * Builds camelCase JSON contracts that include non-public instance properties and let Json.NET set
 * properties with non-public setters, including private setters declared on a base class.
 * ResolveContract hands each object contract to AllowIdInseadOfEntity, and the entity checks rely
 * on EntityFromPrimitiveConverter.IsEntity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Tallarel.Helpdesk.RestApi.Serialization.Newtonsoft.Converters;

using Castle.Windsor;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Tallarel.Helpdesk.RestApiHost
{
    internal partial class CustomContractResolver : CamelCasePropertyNamesContractResolver
    {
        private const BindingFlags IncludeNonPublic = BindingFlags.Instance | BindingFlags.Public |
            BindingFlags.NonPublic;

        private readonly IWindsorContainer _container;

        public CustomContractResolver(IWindsorContainer container)
        {
            _container = container;
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            // Only properties are returned, public and non-public, so fields are never serialized
            // or deserialized.
            return objectType.GetProperties(IncludeNonPublic).Cast<MemberInfo>().ToList();
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty jsonProperty = base.CreateProperty(member, memberSerialization);
            SetNonPublicWritable(jsonProperty, member);

            return jsonProperty;
        }

        private void SetNonPublicWritable(JsonProperty prop, MemberInfo member)
        {
            // Properties already writable after base.CreateProperty are left alone; this only
            // widens Writable and never clears it.
            if (prop.Writable) return;
            var property = member as PropertyInfo;
            bool writable = CheckWritable(property);

            if (writable)
            {
                prop.Writable = writable;
            }
        }

        private bool CheckWritable(PropertyInfo property)
        {
            if (property == null) return false;
            if (property.CanWrite) return true;

            // A property read through a derived type does not see a private setter declared on its
            // base, so CanWrite is false. For example, Base.Id with a private set, read through
            // Derived, is fetched again from Base, where CanWrite is true. The refetched
            // property's types match, so the recursion ends there.
            if (property.DeclaringType != property.ReflectedType)
            {
                PropertyInfo setProperty = property.DeclaringType.GetProperty(property.Name, IncludeNonPublic);

                return CheckWritable(setProperty);
            }

            return false;
        }

        public override JsonContract ResolveContract(Type type)
        {
            JsonContract resolveContract = base.ResolveContract(type);
            // The cast yields null for array, dictionary and primitive contracts.
            AllowIdInseadOfEntity(resolveContract as JsonObjectContract);

            return resolveContract;
        }

        private bool IsEntity(Type t)
        {
            return EntityFromPrimitiveConverter.IsEntity(t);
        }

        private bool IsCollectionOfEntities(Type type)
        {
            if (type.IsArray && IsEntity(type.GetElementType()))
            {
                return true;
            }

            if (!type.IsGenericType)
            {
                return false;
            }

            // Single assumes one type argument and throws InvalidOperationException for types such
            // as Dictionary<TKey, TValue>.
            Type genericTypeArgument = type.GetGenericArguments().Single();

            if (!IsEntity(genericTypeArgument))
            {
                return false;
            }

            Type enumerableType = typeof(IEnumerable<>).MakeGenericType(genericTypeArgument);

            return enumerableType.IsAssignableFrom(type);
        }
    }
}
