using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;
using Tallarel.nVision.Web.DomainCore.Attributes;

namespace Tallarel.Core.DataContext.Conventions
{
    /// <summary>
    /// Maps the non-public instance properties marked with NonPublicColumnAttribute, which Entity
    /// Framework otherwise leaves out of the model.
    /// </summary>
    public sealed class NonPublicColumnConvention : Convention
    {
        public NonPublicColumnConvention()
        {
            Types()
                .Having(NonPublicProperties)
                .Configure((config, properties) =>
                {
                    foreach (var property in properties)
                        config.Property(property);
                });
        }

        /// <summary>Null for a type with no marked property, so that it is left as it is.</summary>
        private static IEnumerable<PropertyInfo> NonPublicProperties(System.Type type)
        {
            var properties = type.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(property => property.GetCustomAttributes(typeof(NonPublicColumnAttribute), true).Any())
                .ToList();
            return properties.Count == 0 ? null : properties;
        }
    }
}
