/*
 * Registers FilterType as a complex type, which has no key or table of its own; its properties are
 * stored as columns of the entities that contain it.
 */
using System.Data.Entity.ModelConfiguration;
using Tallarel.Helpdesk.DomainModel.CustomFiltering;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering
{
    public class FilterTypeConfiguration : ComplexTypeConfiguration<FilterType>
    {
        public FilterTypeConfiguration()
        {
        }
    }
}
