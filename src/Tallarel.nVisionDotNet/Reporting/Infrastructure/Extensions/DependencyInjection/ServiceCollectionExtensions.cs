/*
 * Registers the reporting module's infrastructure in the dependency injection container. This
 * covers the unit of work, the startup and background initializers, a job factory, a cron job, the
 * repositories and the PostgreSQL-backed DbContext. AddReportingInfrastructureServices calls
 * AddNVisionDbContext itself, so callers need only the first method. The context reads its
 * connection string from IPostgreSqlConnectionStringProvider through GetRequiredService, so that
 * provider has to be in the container or resolving the context throws.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Reporting.App.Common;
using Tallarel.nVisionDotNet.Reporting.App.Features.ReportSchedules.Jobs;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Maintenance.PurgeExpiredReportFiles;
using Tallarel.nVisionDotNet.Reporting.App.Features.Reports.Repositories;
using Tallarel.nVisionDotNet.Reporting.App.Features.Users.Repositories;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.Authorization;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Common;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Reporting;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Reporting.Infrastructure.Services;
using Tallarel.nVisionDotNet.Scheduling.Infrastructure.Extensions;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Reporting.Infrastructure.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddReportingInfrastructureServices(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        services.AddUnitOfWork<NVisionDbContext>();
        services.AddModuleInitializer<DatabaseInitializer>();
        services.AddBackgroundModuleInitializer<ReportViewsAndSeedInitializer>();
        services.AddBackgroundModuleInitializer<MarkLostDeliveriesInitializer>();
        services.AddBackgroundModuleInitializer<ReportScheduleOccurrencesInitializer>();
        services.AddJobFactory<ReportOccurrenceJobFactory>();
        // Runs daily at 03:00.
        services.AddCronJob<PurgeExpiredReportFilesJob>(
            name: "purge-expired-report-files",
            defaultCron: "0 3 * * *");

        services.AddScoped<IViewsManager, ViewsManager>();
        services.AddNVisionDbContext();
        services.AddHttpContextAccessor();
        services.AddTransient<IReportTemplateContext, ReportTemplateContext>();
        services.AddExceptionHandlers<Contracts.Common.ErrorCode>();
        services.AddScoped<IReportRepository, ReportRepository>();
        services.AddScoped<IUserRepository, UserRepository>();
        return services;
    }

    public static IServiceCollection AddNVisionDbContext(
            this IServiceCollection services)
    {
        // This restores Npgsql's legacy mapping between DateTime and timestamp columns. AppContext
        // switches are process-wide, so it affects every Npgsql connection in the process, not
        // only this context. It has to be set before Npgsql is first used.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
        services.AddDbContext<NVisionDbContext>(
            optionsAction: (provider, builder) =>
            {
                // The provider is resolved inside the options callback. Because the options
                // lifetime is scoped, the connection string is fetched again for each scope rather
                // than once at registration.
                Common.Infrastructure.DataAccess.IPostgreSqlConnectionStringProvider connectionStringProvider =
                    provider.GetRequiredService<Common.Infrastructure.DataAccess.IPostgreSqlConnectionStringProvider>();

                string connectionString = connectionStringProvider.NVisionDotNetConnectionString;

                builder.UseNpgsql(
                    connectionString,
                    options =>
                    {
                        // Migrations are looked up in the assembly that defines NVisionDbContext.
                        // Their history table is kept in the dotnet schema instead of the
                        // provider's default schema.
                        options.MigrationsAssembly(typeof(NVisionDbContext).Assembly.GetName().Name);
                        options.MigrationsHistoryTable("__EFMigrationsHistory", "dotnet");
                    });
            },
            contextLifetime: ServiceLifetime.Scoped,
            optionsLifetime: ServiceLifetime.Scoped);

        // INVisionDbContext resolves to the same scoped NVisionDbContext instance, so both service
        // types share one context and one change tracker within a scope.
        services.AddScoped<INVisionDbContext>(
            static provider => provider.GetRequiredService<NVisionDbContext>());

        return services;
    }
}
