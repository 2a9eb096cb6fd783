/*
 * Configures ScriptCategory: two flags default to false in the database, the name is required and
 * capped at 256 characters, and the soft-delete flag, one-time flag and name are indexed for
 * filtering.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class ScriptCategoryConfiguration : IEntityTypeConfiguration<ScriptCategory>
{
    public void Configure(EntityTypeBuilder<ScriptCategory> builder)
    {
        // The caller must set Id before saving, because the database generates none.
        builder.Property(x => x.Id).ValueGeneratedNever();
        builder.Property(x => x.IsDefault).HasDefaultValue(false);
        builder.Property(x => x.OneTimeScripts).HasDefaultValue(false);
        builder.Property(x => x.Name).IsRequired().HasMaxLength(256);
        builder.HasIndex(x => x.SoftDeleted);
        builder.HasIndex(x => x.OneTimeScripts);
        builder.HasIndex(x => x.Name);
    }
}
