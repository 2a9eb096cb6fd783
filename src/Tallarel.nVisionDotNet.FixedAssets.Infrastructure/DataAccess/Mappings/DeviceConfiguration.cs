/*
 * Maps Device to the existing Devices table in the interoperability schema, renames one column,
 * and keeps the table out of migrations.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class DeviceConfiguration
    : IEntityTypeConfiguration<Device>
{
    public void Configure(
        EntityTypeBuilder<Device> builder)
    {
        // DepartmentId is read from and written to the Department_Id column instead of a column
        // named after the property.
        builder.Property(uus => uus.DepartmentId)
            .HasColumnName("Department_Id");

        builder.ToTable("Devices", "interoperability");

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
