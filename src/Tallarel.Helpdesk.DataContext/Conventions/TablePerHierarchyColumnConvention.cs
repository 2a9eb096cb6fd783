/*
 * Gives each property declared by a subclass of T its own column name made of the subclass name
 * and the property name, so subclasses sharing one table do not collide on a column name.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;

namespace Tallarel.Helpdesk.DataContext.Conventions
{
    internal sealed class TablePerHierarchyColumnConvention<T> : Convention
    {
        // Automatically prefix TPH properties with a type name. 
        // Eg. PhoneNumber from MobilePhone => MobilePhone_PhoneNumber
        public TablePerHierarchyColumnConvention()
        {
            // DeclaringType equal to ReflectedType keeps only properties declared on the reflected
            // type itself, so inherited ones are skipped; T's own properties keep their default
            // column names.
            Properties()
                .Where(
                    property =>
                        property.DeclaringType == property.ReflectedType && typeof(T) != property.DeclaringType &&
                        typeof(T).IsAssignableFrom(property.ReflectedType))
                .Configure(
                    propertyConfig =>
                        propertyConfig.HasColumnName(propertyConfig.ClrPropertyInfo.ReflectedType.Name + "_" +
                                                     propertyConfig.ClrPropertyInfo.Name));
        }
    }
}
