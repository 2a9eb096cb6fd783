using System;
using System.Collections.Generic;
using System.Reflection;
using Tallarel.nVision.Web.DomainCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Linq;
using Castle.Windsor;

namespace Tallarel.nVision.Web.RestApiHost
{
    public partial class CustomContractResolver : CamelCasePropertyNamesContractResolver
    {
        /// <summary>
        /// Instance members of any visibility, so private and protected properties are serialized
        /// and bound too.
        /// </summary>
        private const BindingFlags IncludeNonPublic = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private readonly IWindsorContainer _container;

        public CustomContractResolver(IWindsorContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Builds the default property contract, then opens it for writing when a non-public setter
        /// exists.
        /// </summary>
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var prop = base.CreateProperty(member, memberSerialization);
            SetNonPublicWritable(prop, member);
            return prop;
        }

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            // Only properties are returned, so fields never take part in serialization, whatever
            // their visibility, but for a value tuple's items (the event-bus timelines answer one),
            // which are fields alone.
            if (objectType.IsGenericType && objectType.FullName.StartsWith("System.ValueTuple`"))
            {
                return objectType.GetFields().Cast<MemberInfo>().ToList();
            }

            return objectType.GetProperties(IncludeNonPublic).Cast<MemberInfo>().ToList();
        }

        private bool CheckWritable(PropertyInfo property)
        {
            if (property == null)
            {
                return false;
            }

            if (property.CanWrite)
            {
                return true;
            }

            // When the property was reflected through a derived type, the setter is looked up
            // again on the declaring type before the property counts as read-only.
            if (property.DeclaringType != property.ReflectedType)
            {
                var t = property.DeclaringType.GetProperty(property.Name, IncludeNonPublic);
                return CheckWritable(t);
            }

            return false;
        }

        private void SetNonPublicWritable(JsonProperty prop, MemberInfo member)
        {
            // Properties that are already writable keep their state; this only ever turns writing
            // on, never off.
            if (prop.Writable)
            {
                return;
            }

            var noPublicWritable = CheckWritable(member as PropertyInfo);
            if (noPublicWritable)
            {
                prop.Writable = noPublicWritable;
            }
        }

        /// <summary>
        /// Every resolved contract passes through AllowIdInseadOfEntity; non-object contracts reach
        /// it as null.
        /// </summary>
        public override JsonContract ResolveContract(Type type)
        {
            var contract = base.ResolveContract(type);
            AllowIdInseadOfEntity(contract as JsonObjectContract);
            return contract;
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

            // Single() throws for generic types with more than one type argument, such as
            // dictionaries.
            var genericParam = type.GetGenericArguments().Single();
            if (!IsEntity(genericParam))
            {
                return false;
            }

            // Example: List<T> of an entity type counts, because it is assignable to
            // IEnumerable<T>.
            return typeof(IEnumerable<>).MakeGenericType(genericParam).IsAssignableFrom(type);
        }

        private bool IsEntity(Type t) => EntityFromPrimitiveConverter.IsEntity(t);

        /// <summary>
        /// An entity property, or the items of a collection of entities, may come as the entity's
        /// id: the converter then asks this resolver's container for IEntityFromPrimitiveConverter
        /// of the type. The camel-case base shares its contracts between all instances, so the
        /// converter is set again on every resolve, for the container of the resolver in use; a
        /// converter the property declares itself is kept.
        /// </summary>
        private void AllowIdInseadOfEntity(JsonObjectContract contract)
        {
            if (contract == null)
            {
                return;
            }

            foreach (var property in contract.Properties)
            {
                var type = property.PropertyType;
                if (IsEntity(type) && (property.Converter == null || property.Converter is EntityFromPrimitiveConverter))
                {
                    property.Converter = new EntityFromPrimitiveConverter(ResolveConverter);
                }
                else if ((type.IsArray || type.GetGenericArguments().Length == 1) && IsCollectionOfEntities(type)
                         && (property.ItemConverter == null || property.ItemConverter is EntityFromPrimitiveConverter))
                {
                    property.ItemConverter = new EntityFromPrimitiveConverter(ResolveConverter);
                }
            }
        }

        private object ResolveConverter(Type converterType)
        {
            return _container.Kernel.HasComponent(converterType) ? _container.Resolve(converterType) : null;
        }
    }

}
