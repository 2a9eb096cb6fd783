using System;
using System.Data.Entity.Core.Objects;

namespace Tallarel.nVision.Web.DomainCore.Attributes
{
    /// <summary>
    /// The entity type behind an Entity Framework change-tracking proxy; other types come back as they are.
    /// </summary>
    public static class ProxyTypeResolver
    {
        public static Type GetUnderlyingType(object entity)
        {
            return GetUnderlyingType(entity.GetType());
        }

        public static Type GetUnderlyingType(Type type)
        {
            return ObjectContext.GetObjectType(type);
        }
    }
}
