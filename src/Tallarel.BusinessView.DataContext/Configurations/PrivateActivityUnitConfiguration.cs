/*
 * Fluent mapping for PrivateActivityUnit with an identity key, three required fields and three
 * indexes built on UserId and StartOfUnit.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Tallarel.BusinessView.DomainModel;

namespace Tallarel.BusinessView.DataContext.Configurations
{
    public class PrivateActivityUnitConfiguration : EntityTypeConfiguration<PrivateActivityUnit>
    {
        public PrivateActivityUnitConfiguration()
        {
            Property(x => x.Id).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Duration).IsRequired();
            Property(x => x.StartOfUnit).IsRequired();
            Property(x => x.UserId).IsRequired();

            HasIndex(x => x.UserId);
            HasIndex(x => x.StartOfUnit);
            // This composite index allows at most one unit for a given user and start time; the
            // two single-column indexes above are not unique.
            HasIndex(x => new { x.UserId, x.StartOfUnit }).IsUnique();
        }
    }
}
