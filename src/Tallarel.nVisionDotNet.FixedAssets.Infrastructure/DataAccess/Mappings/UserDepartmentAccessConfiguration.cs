/*
 * Maps UserDepartmentAccess to interoperability.UserDepartmentAccess as a link between users and
 * departments, keyed by both ids, and excludes it from migrations.
 */
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class UserDepartmentAccessConfiguration
    : IEntityTypeConfiguration<UserDepartmentAccess>
{
    public void Configure(
        EntityTypeBuilder<UserDepartmentAccess> builder)
    {
        builder.ToTable("UserDepartmentAccess", "interoperability");

        builder.HasKey(e => new { e.UserId, e.DepartmentId });

        // Each row appears in its user's HasAccessToDepartments collection and is deleted along
        // with a tracked user; no navigation is configured for DepartmentId.
        builder.HasOne<User>(e => e.User)
            .WithMany(u => u.HasAccessToDepartments)
            .HasForeignKey(e => e.UserId)
            .OnDelete(DeleteBehavior.Cascade);

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
