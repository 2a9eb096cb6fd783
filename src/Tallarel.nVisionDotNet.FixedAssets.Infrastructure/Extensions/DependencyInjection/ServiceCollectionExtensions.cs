/*
 * Registers the fixed asset module's infrastructure in dependency injection: a unit of work over
 * the context, a startup initializer that migrates the database, and a background initializer that
 * schedules a data refresh. It also registers the PostgreSQL-backed context, the nVision proxy
 * services and the repositories. The context is scoped and the repositories are transient, so
 * every repository resolved within one scope shares that scope's context and change tracker.
 */
using Npgsql;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.FixedAssets.App;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Contracts;
using Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess;
using Tallarel.nVisionDotNet.FixedAssets.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.FixedAssets.Infrastructure.Services;
using Tallarel.nVisionDotNet.FixedAssets.nVisionProxy.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Tallarel.nVisionDotNet.FixedAssets.App.Repositories.Interoperability;

namespace Tallarel.nVisionDotNet.FixedAssets.Infrastructure.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddFixedAssetsInfrastructureServices(this IServiceCollection services,
            IConfiguration configuration)
        {
            services.AddUnitOfWork<FixedAssetDbContext>();
            // DatabaseInitializer runs the context's migrations at module startup.
            services.AddModuleInitializer<DatabaseInitializer>();
            // RefreshDataInitializer queues a RefreshFixedAssetsCommand in the background.
            services.AddBackgroundModuleInitializer<RefreshDataInitializer>();
            AddFixedAssetDbContext(services);
            services.AddFixedAssetsNVisionProxyServices();
            AddRepositories(services);

            return services;
        }

        public static IServiceCollection AddFixedAssetDbContext(this IServiceCollection services)
        {
            // This process-wide AppContext switch restores Npgsql's legacy timestamp and DateTime
            // mapping. It affects every Npgsql connection in the process, and it has to be set
            // before any connection is opened.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

            services.AddDbContext<FixedAssetDbContext>(
                (provider, builder) =>
                {
                    // The connection string is resolved each time a context is built.
                    // GetRequiredService throws if no IPostgreSqlConnectionStringProvider is
                    // registered.
                    var connectionStringProvider = provider.GetRequiredService<IPostgreSqlConnectionStringProvider>();
                    var connectionString = connectionStringProvider.NVisionDotNetConnectionString;
                    // The migrations carry no model snapshot, which EF Core 10 would report as pending model changes.
                    builder.ConfigureWarnings(w => w.Ignore(Microsoft.EntityFrameworkCore.Diagnostics.RelationalEventId.PendingModelChangesWarning));
                    builder.UseNpgsql(connectionString, options =>
                    {
                        // Migrations are looked up in this assembly, which also holds
                        // FixedAssetDbContext.
                        options.MigrationsAssembly(typeof(FixedAssetDbContext).Assembly.GetName().Name);
                        // The history table goes in the module's own schema, next to its tables.
                        options.MigrationsHistoryTable("__EFMigrationsHistory", FixedAssetDbContext.DefaultSchema);
                    });
                },
                ServiceLifetime.Scoped, ServiceLifetime.Scoped);

            // The interface resolves to the same scoped instance rather than a second context, so
            // code using either type in one scope shares the same tracked entities.
            services.AddScoped<IFixedAssetDbContext>(provider => provider.GetRequiredService<FixedAssetDbContext>());

            return services;
        }

        /// <summary>
        /// Each repository is transient and takes the scoped context of the scope it is resolved
        /// from.
        /// </summary>
        private static IServiceCollection AddRepositories(this IServiceCollection services)
        {
            services.AddTransient<IFixedAssetRepository, FixedAssetRepository>();
            services.AddTransient<IFixedAssetStatusRepository, FixedAssetStatusRepository>();
            services.AddTransient<IFixedAssetTypeFolderRepository, FixedAssetTypeFolderRepository>();
            services.AddTransient<IFixedAssetTypeRepository, FixedAssetTypeRepository>();

            services.AddTransient<IDeviceRepository, DeviceRepository>();
            services.AddTransient<IDepartmentRepository, DepartmentRepository>();
            services.AddTransient<IOngoingAbsenceRepository, OngoingAbsenceRepository>();
            services.AddTransient<IUserRepository, UserRepository>();

            return services;
        }
    }
}
