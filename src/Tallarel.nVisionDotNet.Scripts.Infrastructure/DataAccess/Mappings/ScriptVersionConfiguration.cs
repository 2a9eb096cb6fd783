/*
 * Configures ScriptVersion, whose identity is the pair of owner script and version number, so a
 * number only has to be unique within one script.
 */
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Mappings;

internal sealed class ScriptVersionConfiguration : IEntityTypeConfiguration<ScriptVersion>
{
    public void Configure(EntityTypeBuilder<ScriptVersion> builder)
    {
        builder.HasKey(x => new { x.OwnerScriptId, x.Number });
        builder.Property(x => x.Name).IsRequired().HasMaxLength(256);
        builder.Property(x => x.Description).HasMaxLength(2000);
        builder.Property(x => x.Content).IsRequired();
        builder.Property(x => x.ContentHash).HasMaxLength(128);
        builder.Property(x => x.Frozen).HasDefaultValue(false);

        builder.HasIndex(x => x.ContentHash);
        // Covers filtering one script's versions by status and then by number.
        builder.HasIndex(x => new { x.OwnerScriptId, x.Status, x.Number });
        // Versions of a soft-deleted script are hidden from queries, matching the filter on
        // execution results.
        builder
            .HasQueryFilter(x => 
                !x.OwnerScript.SoftDeleted);
    }
}
