/*
 * Maps users onto the existing interoperability.Users table. Id values are supplied rather than
 * generated on insert, and migrations leave the table alone.
 */
using Tallarel.nVisionDotNet.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Mappings;

internal class UserConfiguration : IEntityTypeConfiguration<User>
{
    public void Configure(EntityTypeBuilder<User> builder)
    {
        builder.ToTable("Users", "interoperability")
            .HasKey(u => u.Id);
        builder.Property(u => u.Id).ValueGeneratedNever();
        //NOTE: This table is defined in nVision DB:
        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
