/*
 * Defines the Entity Framework Core context for scripts, with sets for scripts, categories,
 * versions, execution results with their logs, seeding history, users, devices and user device
 * permissions. Model building runs the base context's setup first, then sets the script schema as
 * the default. It then applies the entity configurations found in this assembly whose namespace
 * starts with the scripts prefix.
 */
using Tallarel.nVisionDotNet.Scripts.App;
using Tallarel.nVisionDotNet.Scripts.App.Services.Seeds.Common.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Categories;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Executions;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Interoperability;
using Tallarel.nVisionDotNet.Scripts.Domain.Models.Versions;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess;

public class ScriptDbContext(DbContextOptions<ScriptDbContext> options, CallContext callContext) : BaseDbContext<ScriptDbContext>(options, callContext), IScriptDbContext
{
    /// <summary>
    /// All tables of this context default to this schema, which is also where the migrations
    /// history table is kept.
    /// </summary>
    public const string DefaultSchema = "script";

    public DbSet<Script> Scripts { get; set; }

    public DbSet<ScriptCategory> ScriptCategories { get; set; }
    public DbSet<ScriptVersion> ScriptVersions { get; set; }
    public DbSet<ScriptExecutionResult> ScriptExecutionResults { get; set; }
    public DbSet<ScriptExecutionNVisionLog> ScriptExecutionNVisionLogs { get; set; }

    public DbSet<SeedsHistory> SeedsHistory { get; set; }

    /// <summary>
    /// User, device and permission sets are in this context too, so they can be queried together
    /// with scripts.
    /// </summary>
    public DbSet<User> Users { get; set; }
    public DbSet<Device> Devices { get; set; }
    public DbSet<UserDevicePermission> UserDevicePermissions { get; set; }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        // The base setup runs first, so the configurations applied later in this method can
        // override it.
        base.OnModelCreating(builder);

        // Tables whose configuration names no schema of their own are put in the script schema.
        builder.HasDefaultSchema(DefaultSchema);

        // Entity configurations are picked up from this assembly; a configuration placed elsewhere
        // is silently not applied.
        builder.ApplyConfigurationsFromAssembly(typeof(ScriptDbContext).Assembly, t => t.Namespace?.StartsWith("Tallarel.nVisionDotNet.Scripts.") == true);
    }
}
