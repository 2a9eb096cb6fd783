/*
 * Gives LocalSetting optimistic concurrency through the xmin column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

using Tallarel.HelpDesk.Domain.Model.Settings;

namespace Tallarel.Helpdesk.DataContext.Configurations.Settings
{
    public class LocalSettingConfiguration : EntityTypeConfiguration<LocalSetting>
    {
        public LocalSettingConfiguration()
        {
            // Computed keeps EF from writing this value and has it refreshed after saves; as a
            // concurrency token, an update fails if the row changed after it was loaded.
            Property(p => p.RowVersion)
                .HasColumnName("xmin")
                .HasColumnType("text")
                .IsConcurrencyToken()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Computed);
        }
    }
}
