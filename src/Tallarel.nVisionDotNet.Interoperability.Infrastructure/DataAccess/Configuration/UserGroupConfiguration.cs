/*
 * Maps UserGroup to the UserGroups table in the interoperability schema, keyed by Id. The table is
 * left out of generated migrations, so the model reads that table but never creates or alters it.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Configuration
{
    internal class UserGroupConfiguration : IEntityTypeConfiguration<UserGroup>
    {
        public void Configure(EntityTypeBuilder<UserGroup> builder)
        {
            builder.ToTable("UserGroups", "interoperability")
                .HasKey(u => u.Id);
            // EF never generates Id values here, so inserts must carry their own Id.
            builder.Property(u => u.Id).ValueGeneratedNever();

            builder.Metadata.SetIsTableExcludedFromMigrations(true);
        }
    }
}
