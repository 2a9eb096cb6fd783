/*
 * Copies domain entities by a Json.NET round trip with TypeNameHandling.All, which writes type
 * names so derived runtime types are rebuilt. DeepCloneWithNewKey then gives only the copy a new
 * Guid Id through reflection.
 */
using Tallarel.nVision.Web.DomainCore;
using Newtonsoft.Json;
using System;

namespace Tallarel.Core.Domain.Helper {
    public static class DomainModelExtensions {
        public static T DeepClone<T, TPKey>(this T entity) where T : IEntity<TPKey> {
            var serializerSettinge = new JsonSerializerSettings {
                TypeNameHandling = TypeNameHandling.All
            };
            var serialized = JsonConvert.SerializeObject(entity, serializerSettinge);
            return JsonConvert.DeserializeObject<T>(serialized, serializerSettinge);
        }
        public static T DeepCloneWithNewKey<T>(this T entity) where T : IEntity<Guid> {
            var newEntity = entity.DeepClone<T, Guid>();
            newEntity.GetType().GetProperty(nameof(entity.Id)).SetValue(newEntity, Guid.NewGuid());
            return newEntity;
        }
    }
}
