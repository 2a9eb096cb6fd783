using Tallarel.nVisionDotNet.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

/// <summary>
/// Maps the user-groups table of the interoperability schema. Configured as an outside-managed table so
/// migrations don't create or change it.
/// </summary>
internal class UserGroupConfiguration : IEntityTypeConfiguration<UserGroup>
{
    public void Configure(EntityTypeBuilder<UserGroup> builder)
    {
        builder.ToTable("UserGroups", "interoperability")
            .HasKey(u => u.Id);

        // Ids come from the outside-managed table, so EF never generates them and inserts must
        // supply the key.
        builder.Property(u => u.Id)
            .ValueGeneratedNever();

        // Without this, migrations would try to create or alter a table this context does not own.
        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
