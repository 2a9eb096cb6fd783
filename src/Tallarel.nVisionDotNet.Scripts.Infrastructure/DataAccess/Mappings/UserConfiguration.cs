/*
 * Maps User onto the existing interoperability.Users table, sets database defaults for the
 * permission and module columns, and wires the optional audit links from categories, versions and
 * execution results back to a user.
 */
using Tallarel.nVisionDotNet.Common.Domain.License;
using Tallarel.nVisionDotNet.Interoperability.Domain.Enums;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class UserConfiguration : IEntityTypeConfiguration<User>
{
    public void Configure(EntityTypeBuilder<User> builder)
    {
        builder.ToTable("Users", "interoperability");
        builder.HasKey(user => user.Id);

        // EF Core leaves a property out of an insert when it holds the CLR default or its
        // sentinel, and the database default then fills the column.
        builder
            .Property(e => e.AccessToContactsPage)
            .HasDefaultValue(true);

        builder
            .Property(e => e.AllowDesktopPreview)
            .HasDefaultValue(true);

        builder
            .Property(e => e.HasAccessToSecurityDashboard)
            .HasDefaultValue(false);

        builder
            .Property(e => e.Modules)
            .HasDefaultValue(NVisionModules.None);

        builder
            .Property(e => e.SmartTimePrivateTimeEnabled)
            .HasDefaultValue(false);

        // Stored as int; with the sentinel set to -1, only a value of -1 counts as unset and gets
        // NotSet from the database, while every other value, including zero, is written as given.
        builder
            .Property(e => e.UserRoleReport)
            .HasConversion<int>()
            .HasSentinel((UserRoleReport)(-1))
            .HasDefaultValue(UserRoleReport.NotSet);

        builder
            .Property(e => e.UserRoleSd)
            .HasDefaultValue(UserRoleSd.NotSet);

        builder
            .Property(e => e.VncEnabled)
            .HasDefaultValue(true);

        // Deleting a user sets CreatedBy, UpdatedBy or PublishedBy to null on the categories,
        // versions and results that name that user, leaving those rows in place.
        builder
            .HasMany(x => x.CreatedScriptCategories)
            .WithOne(x => x.CreatedByUser)
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasMany(x => x.UpdatedScriptCategories)
            .WithOne(x => x.UpdatedByUser)
            .HasForeignKey(x => x.UpdatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasMany(x => x.CreatedScriptExecutionResults)
            .WithOne(x => x.CreatedByUser)
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasMany(x => x.CreatedScriptVersions)
            .WithOne(x => x.CreatedByUser)
            .HasForeignKey(x => x.CreatedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        builder
            .HasMany(x => x.PublishedScriptVersions)
            .WithOne(x => x.PublishedByUser)
            .HasForeignKey(x => x.PublishedBy)
            .IsRequired(false)
            .OnDelete(DeleteBehavior.SetNull);

        // No migration from this context creates or alters the Users table.
        builder.Metadata.SetIsTableExcludedFromMigrations(true);
    }
}
