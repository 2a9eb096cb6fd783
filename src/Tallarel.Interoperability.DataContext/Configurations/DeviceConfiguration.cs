/*
 * Entity Framework mapping for Device that turns off database generation of Id, so the application
 * must assign each device id before insert.
 */
using System.Data.Entity.ModelConfiguration;
using System.Linq.Expressions;
using Tallarel.Interoperability.DomainModel.Devices;
using JetBrains.Annotations;

namespace Tallarel.Interoperability.DataContext.Configurations
{
    #pragma warning disable 693
    [UsedImplicitly]
    internal class DeviceConfiguration : EntityTypeConfiguration<Device>
    {
        public DeviceConfiguration()
        {
            Property(x => x.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
        }
    }
}
