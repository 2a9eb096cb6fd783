/*
 * Keys department access by user and department and ties each row to the user's
 * HasAccessToDepartments collection.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class UserDepartmentAccessConfiguration : IEntityTypeConfiguration<UserDepartmentAccess>
{
    public void Configure(EntityTypeBuilder<UserDepartmentAccess> builder)
    {
        builder.HasKey(e => new { e.UserId, e.DepartmentId });

        // Deleting a user cascades to its department access rows.
        builder
            .HasOne(e => e.User)
            .WithMany(u => u.HasAccessToDepartments)
            .HasForeignKey(e => e.UserId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
