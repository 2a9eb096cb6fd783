/*
 * On every entity type, maps the non-public instance properties marked with
 * NonPublicColumnAttribute as columns, which Code First skips by default. Having collects each
 * type's marked properties, and Configure registers each one as a property. Public properties are
 * not affected.
 */
using System.Collections.Generic;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Reflection;
using Tallarel.nVision.Web.DomainCore.Attributes;

namespace Tallarel.Helpdesk.DataContext.Conventions
{
    internal sealed class NonPublicColumnConvention : Convention
    {
        public NonPublicColumnConvention()
        {
            Types()
                .Having(NonPublicProperties)
                .Configure((config, properties) =>
                {
                    foreach (var propInfo in properties)
                        config.Property(propInfo);
                });
        }

        /// <summary>
        /// The attribute lookup also finds inherited attributes, because true is passed.
        /// </summary>
        private IEnumerable<PropertyInfo> NonPublicProperties(System.Type type) =>
            type.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty |
                               BindingFlags.GetProperty)
                .Where(propInfo => propInfo.GetCustomAttributes(typeof(NonPublicColumnAttribute), true).Any());
    }
}
