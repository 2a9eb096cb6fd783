/*
 * Maps the Department entity for Entity Framework Core to the existing Departments table in the
 * interoperability schema.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class DepartmentConfiguration
    : IEntityTypeConfiguration<Department>
{
    public void Configure(
        EntityTypeBuilder<Department> builder)
    {
        builder.ToTable("Departments", "interoperability");

        // Migrations generated for this context skip this table, so it must already exist in the
        // database.
        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
