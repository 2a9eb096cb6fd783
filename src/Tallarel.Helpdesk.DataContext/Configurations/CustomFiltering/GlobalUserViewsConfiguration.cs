/*
 * Configures two entities whose keys the application assigns instead of the database:
 * GlobalUserViews, which must reference a user and a view, and GlobalViewsAggregation, which owns
 * a GlobalViews collection.
 */
#nullable enable

using Tallarel.Helpdesk.DomainModel.CustomFiltering;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace Tallarel.Helpdesk.DataContext.Configurations.CustomFiltering
{
    internal class GlobalUserViewsConfiguration : EntityTypeConfiguration<GlobalUserViews>
    {
        public GlobalUserViewsConfiguration()
        {
            HasKey(e => e.Id);

            // With DatabaseGeneratedOption.None, Id must be set before saving, and two new rows
            // with the same Id collide on insert.
            Property(e => e.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            HasRequired(e => e.User);

            HasRequired(e => e.View);
        }
    }

    internal class GlobalViewsAggregationConfiguration : EntityTypeConfiguration<GlobalViewsAggregation>
    {
        public GlobalViewsAggregationConfiguration()
        {
            HasKey(e => e.Id);

            Property(e => e.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // WithRequired() without a back navigation: each item in GlobalViews needs its owning
            // aggregation, and deleting the aggregation deletes those items.
            HasMany(e => e.GlobalViews).WithRequired().WillCascadeOnDelete(true);
        }
    }
}
