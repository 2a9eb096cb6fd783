/*
 * Maps the Device entity onto the existing interoperability.Devices table, gives two properties
 * column names that differ from the property names, and links each device to its script execution
 * results.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class DeviceConfiguration : IEntityTypeConfiguration<Device>
{
    public void Configure(EntityTypeBuilder<Device> builder)
    {
        builder
            .Property(x => x.DepartmentId)
            .HasColumnName("Department_Id");

        builder.ToTable("Devices", "interoperability");

        // Each result must name a device, and Restrict refuses to delete a device that still has
        // results.
        builder
            .HasMany(x => x.ScriptExecutionResults)
            .WithOne(x => x.Device)
            .HasForeignKey(x => x.DeviceId)
            .IsRequired(true)
            .OnDelete(DeleteBehavior.Restrict);

        builder
            .Property(uus => uus.FriendlyName)
            .HasColumnName("Name");

        // No migration from this context creates or alters the Devices table.
        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
