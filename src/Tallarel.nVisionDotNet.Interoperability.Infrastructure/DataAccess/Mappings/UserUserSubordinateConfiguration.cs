/*
 * Maps UserUserSubordinate to the database view UserAllSubordinates, keyed by the pair of user id
 * and subordinate id so that each pair is one tracked row. ToView leaves the view out of
 * migrations, so the view must already exist in the database.
 */
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;

internal sealed class UserUserSubordinateConfiguration
    : IEntityTypeConfiguration<UserUserSubordinate>
{
    public void Configure(EntityTypeBuilder<UserUserSubordinate> builder)
    {
        builder.ToView("UserAllSubordinates");

        builder.HasKey(uus => new { uus.UserId, uus.SubordinateId });

        builder.Property(uus => uus.UserId).HasColumnName("User_Id");
        builder.Property(uus => uus.SubordinateId).HasColumnName(
            "UserSubordinate_Id");
    }
}
