/*
 * Maps User to interoperability.Users, keyed by Id, with default values for its permission flags,
 * module set and roles. Because the table is excluded from migrations, these defaults only affect
 * how EF builds the inserts it issues.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.FixedAssets.Domain.Models.Interoperability;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Mappings;

internal sealed class UserConfiguration
    : IEntityTypeConfiguration<User>
{
    public void Configure(EntityTypeBuilder<User> builder)
    {
        builder.ToTable("Users", "interoperability");

        builder.HasKey(user => user.Id);

        // EF leaves a property out of an INSERT when its value equals the sentinel, here false,
        // and reads the stored value back instead.
        builder.Property(e => e.AccessToContactsPage)
            .HasDefaultValue(true);

        builder.Property(e => e.AllowDesktopPreview)
            .HasDefaultValue(true);

        builder.Property(e => e.HasAccessToSecurityDashboard)
            .HasDefaultValue(false);

        // The default value is the zero value of NVisionModules, which is also its sentinel.
        builder.Property(e => e.Modules)
            .HasDefaultValue(default(NVisionModules));

        builder.Property(e => e.SmartTimePrivateTimeEnabled)
            .HasDefaultValue(false);

        // The sentinel of -1 replaces the enum's zero value, so any member other than -1,
        // including a zero-valued one, is written explicitly; the enum is stored as an int.
        builder.Property(e => e.UserRoleReport)
            .HasDefaultValue(Interoperability.Domain.Enums.UserRoleReport.Viewer)
            .HasConversion<int>()
            .HasSentinel((Interoperability.Domain.Enums.UserRoleReport)(-1));

        builder.Property(e => e.UserRoleSd)
            .HasDefaultValue(Interoperability.Domain.Enums.UserRoleSd.NoAccess);

        builder.Property(e => e.VncEnabled)
            .HasDefaultValue(true);

        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
