/*
 * Registers the scripts module's infrastructure with dependency injection: a unit of work, the EF
 * Core context for PostgreSQL, the repositories, and startup initializers that migrate the
 * database, synchronize stale executions and seed data. AddScriptsInfrastructureServices is the
 * entry point and calls the other two methods.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Scripts.App;
using Tallarel.nVisionDotNet.Scripts.App.Repositories;
using Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess;
using Tallarel.nVisionDotNet.Scripts.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Scripts.Infrastructure.Services;
using AppContext = System.AppContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Scripts.Infrastructure.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddScriptsInfrastructureServices(this IServiceCollection services)
    {
        services.AddUnitOfWork<ScriptDbContext>();
        services.AddModuleInitializer<DatabaseInitializer>();
        services.AddBackgroundModuleInitializer<ScriptExecutionStatusSynchronizerInitializer>();
        services.AddBackgroundModuleInitializer<ScriptSeedInitializer>();

        services.AddScriptDbContext();
        services.AddRepositories();

        return services;
    }

    public static IServiceCollection AddScriptDbContext(this IServiceCollection services)
    {
        // The switch is process-wide and is set at registration, before any context is built. It
        // keeps Npgsql's legacy mapping of DateTime values to timestamp columns.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

        services.AddDbContext<ScriptDbContext>((provider, builder) =>
        {
            var connectionStringProvider = provider.GetRequiredService<IPostgreSqlConnectionStringProvider>();
            var connectionString = connectionStringProvider.NVisionDotNetConnectionString;

            // The migrations carry no model snapshot, which EF Core 10 would report as pending model changes.
            builder.ConfigureWarnings(w => w.Ignore(Microsoft.EntityFrameworkCore.Diagnostics.RelationalEventId.PendingModelChangesWarning));
            builder.UseNpgsql(connectionString, options =>
            {
                // Migrations are read from the assembly that defines ScriptDbContext. Their
                // history table lives in the context's DefaultSchema, so this module's applied
                // migrations are recorded apart from those of other contexts.
                options.MigrationsAssembly(typeof(ScriptDbContext).Assembly.GetName().Name);
                options.MigrationsHistoryTable("__EFMigrationsHistory", ScriptDbContext.DefaultSchema);
            });
        });

        // IScriptDbContext resolves to the same scoped ScriptDbContext instance, so code using
        // either type within one scope shares a single change tracker.
        services.AddScoped<IScriptDbContext>(provider => provider.GetRequiredService<ScriptDbContext>());

        return services;
    }

    private static IServiceCollection AddRepositories(this IServiceCollection services)
    {
        // Repositories are transient but receive the scoped context, so every repository in a
        // scope works on the same tracked changes.
        services.AddTransient<IScriptRepository, ScriptRepository>();
        services.AddTransient<IScriptCategoryRepository, ScriptCategoryRepository>();
        services.AddTransient<IScriptExecutionResultRepository, ScriptExecutionResultRepository>();

        return services;
    }
}
