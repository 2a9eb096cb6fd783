/*
 * EF Core context for the interoperability schema that also exposes nVision public entities and
 * bus event tables through one model. It implements three context interfaces, so callers of each
 * work against this one type. OnModelCreating runs the base configuration, then sets the default
 * schema, PostgreSQL extensions and collations. It then applies the entity configurations from
 * this assembly and finally maps the three bus event sets and the nVision public entities. The raw
 * SQL helpers forward to Database.SqlQuery and Database.SqlQueryRaw.
 */
using System.Linq;
using System.Reflection;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.Interoperability.App;
using Tallarel.nVisionDotNet.Interoperability.Domain.Departments;
using Tallarel.nVisionDotNet.Interoperability.Domain.Devices;
using Tallarel.nVisionDotNet.Interoperability.Domain.Users;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Mappings;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.NVisionPublic;
using Tallarel.nVisionDotNet.nVisionDataContext.Models;
using Host = Tallarel.nVisionDotNet.nVisionDataContext.Models.Host;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Models;
using Tallarel.nVisionDotNet.nVisionWebProxy.Abstractions.Persistence;
using Microsoft.EntityFrameworkCore;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;

public class InteroperabilityDbContext(
    DbContextOptions<InteroperabilityDbContext> options,
    CallContext callContext)
    : BaseDbContext<InteroperabilityDbContext>(options, callContext),
        IInteroperabilityDbContext, INVisionPublicDbContext, IEventsPersistenceContext
{
    /// <summary>
    /// Hides the base class constant: code that reads DefaultSchema through this type gets
    /// "interoperability", while code in the base class keeps reading its own constant.
    /// </summary>
    public new const string DefaultSchema = "interoperability";

    public DbSet<User> Users { get; set; }
    public DbSet<UserGroup> UserGroups { get; set; }
    public DbSet<Department> Departments { get; set; }
    public DbSet<Device> Devices { get; set; }
    /// <summary>
    /// Three sets of the same BusEvent type, each mapped as a separate named entity type. Each name
    /// must match the one passed to ConfigureBusEventsForWebModule in OnModelCreating, or the set
    /// cannot be resolved.
    /// </summary>
    public DbSet<BusEvent> AdminCenterBusEvents => Set<BusEvent>("AdminCenterBusEvents");
    public DbSet<BusEvent> HelpdeskBusEvents => Set<BusEvent>("HelpdeskBusEvents");
    public DbSet<BusEvent> SmartTimeBusEvents => Set<BusEvent>("SmartTimeBusEvents");
    public DbSet<UserSetting> UserSettings { get; set; }
    public DbSet<UserDevicePermission> UserDevicePermissions { get; set; }

    // Expose nVision entities from the same DbContext
    public DbSet<Address> Addresses { get; set; }
    public DbSet<Company> Companies { get; set; }
    public DbSet<Hardwareinventory> Hardwareinventories { get; set; }
    public DbSet<Host> Hosts { get; set; }
    public DbSet<Hosttype> Hosttypes { get; set; }

    /// <summary>
    /// Interpolated values in the FormattableString are sent as database parameters, not spliced
    /// into the SQL text.
    /// </summary>
    public IQueryable<T> SqlQuery<T>(FormattableString sql) 
        => Database.SqlQuery<T>(sql);

    /// <summary>
    /// The SQL text is used exactly as given; only the values in parameters are sent as parameters.
    /// </summary>
    public IQueryable<T> SqlQueryRaw<T>(string sql, params object[] parameters)
        => Database.SqlQueryRaw<T>(sql, parameters);

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        builder.HasDefaultSchema(DefaultSchema);
        // Each collation annotation defines a collation named, for example, "interoperability.Pt".
        // Its value lists the collate locale, the ctype locale, the libc provider and
        // deterministic set to true.
        builder
            .HasPostgresExtension("citext")
            .HasPostgresExtension("dblink")
            .HasPostgresExtension("pg_trgm")
            .HasPostgresExtension("uuid-ossp")

            // Collation settings
            .HasAnnotation("Npgsql:CollationDefinition:" +
                           $"{DefaultSchema}.Pt", "Portuguese_Brazil,Portuguese_Brazil,libc,True")
            .HasAnnotation("Npgsql:CollationDefinition:" +
                           $"{DefaultSchema}.Bg", "Bulgarian_Bulgaria,Bulgarian_Bulgaria,libc,True")
            .HasAnnotation("Npgsql:CollationDefinition:" +
                           $"{DefaultSchema}.De", "German_Germany,German_Germany,libc,True")
            .HasAnnotation("Npgsql:CollationDefinition:" +
                           $"{DefaultSchema}.En", "English_United States,English_United States,libc,True")
            .HasAnnotation("Npgsql:CollationDefinition:" +
                           $"{DefaultSchema}.Es", "Spanish_Spain,Spanish_Spain,libc,True")
            .HasAnnotation("Npgsql:CollationDefinition:" +
                           $"{DefaultSchema}.Lt", "Lithuanian_Lithuania,Lithuanian_Lithuania,libc,True")
            .HasAnnotation("Npgsql:CollationDefinition:" +
                           $"{DefaultSchema}.Pl", "Polish_Poland,Polish_Poland,libc,True");
        // Only configuration classes whose namespace starts with
        // "Tallarel.nVisionDotNet.Interoperability." are applied. A type with no namespace fails
        // the ?. comparison and is skipped, while UserUserMergedConfiguration in the Mappings
        // namespace is included.
        builder.ApplyConfigurationsFromAssembly(typeof(InteroperabilityDbContext).Assembly, t => t.Namespace?.StartsWith("Tallarel.nVisionDotNet.Interoperability.") == true);
        EventConfiguration.ConfigureBusEventsForWebModule(builder, "AdminCenterBusEvents", "securitydashboard");
        EventConfiguration.ConfigureBusEventsForWebModule(builder, "HelpdeskBusEvents", "helpdesk");
        EventConfiguration.ConfigureBusEventsForWebModule(builder, "SmartTimeBusEvents", "businessview");
        NVisionPublicEntitiesConfiguration.ConfigureNVisionPublicEntities(builder);
    }
}
