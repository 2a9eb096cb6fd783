/*
 * Registers the interoperability module's infrastructure for dependency injection: the
 * PostgreSQL-backed context, repositories, user services, exception handlers, proxy services and a
 * device access authorization handler. It then adds the FixedAssets, RemoteAccess and nVision Web
 * proxy services that run inside this module. AddInteroperabilityInfrastructureServices is the
 * entry point and calls the public AddInteroperabilityDbContext and the two private helpers.
 * Repositories are transient while the context is scoped, so every repository resolved in one
 * scope works on the same context instance.
 */
using System;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions;
using Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Interoperability.App;
using Tallarel.nVisionDotNet.Interoperability.App.Departments.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Devices.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.UserGroups.Services;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Repositories;
using Tallarel.nVisionDotNet.Interoperability.App.Users.Services;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Authentication;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Common;
using Tallarel.nVisionDotNet.Interoperability.Contracts.Users;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Authorization.Devices;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services.UserGroups;
using Tallarel.nVisionDotNet.Interoperability.Infrastructure.Services.Users;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Interoperability.nVisionProxy.NVisionPublic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using DI = Microsoft.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.FixedAssets.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.FixedAssets.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.nVisionWebProxy.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.nVisionWebProxy.Infrastructure.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.RemoteAccess.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.RemoteAccess.nVisionProxy.Extensions.DependencyInjection;

namespace Tallarel.nVisionDotNet.Interoperability.Infrastructure.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Returns the same collection so calls can be chained.
    /// </summary>
    public static IServiceCollection AddInteroperabilityInfrastructureServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddUnitOfWork<InteroperabilityDbContext>();
        services.AddModuleInitializer<DatabaseInitializer>();
        services.AddBackgroundModuleInitializer<RefreshInteroperabilityDataInitializer>();

        services.AddTransient<Services.Users.IUserService, Services.Users.UserService>();
        services.AddTransient<IUserThumbnail, UserThumbnail>();
        services.AddTransient<IUserGroupMembershipRefreshService, UserGroupMembershipRefreshService>();

        services.AddInteroperabilityDbContext();
       
        services.AddExceptionHandlers<AuthenticationErrorCode>();
        services.AddExceptionHandlers<ErrorCode>();
        services.AddExceptionHandlers<UserErrorCode>();

        services.AddInteroperabilityNVisionProxyServices();
        services.AddRepositories();

        services.AddInteroperabilityAuthorizationHandlers();

        // FixedAssets, RemoteAccess and the nVision Web event bus have no module of their own: their
        // handlers answer this module's domain events and commands, so their services join here.
        services.AddNVisionWebProxyAppServices()
            .AddNVisionWebProxyInfrastructureServices();
        // Configuration is passed only to the FixedAssets and RemoteAccess registrations; nothing
        // else in this method reads it.
        services.AddFixedAssetsApplicationServices(configuration)
            .AddFixedAssetsInfrastructureServices(configuration);
        services.AddRemoteAccessAppServices(configuration)
            .AddRemoteAccessNVisionProxyServices();

        return services;
    }
    
    public static IServiceCollection AddInteroperabilityDbContext(this IServiceCollection services)
    {
        // AppContext switches are process-wide, so Npgsql's legacy timestamp mapping applies to
        // every Npgsql use in the process, not only this context. It only takes effect if set
        // before Npgsql first handles a timestamp.
        AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

        // Because the options are also scoped, this lambda runs again for each scope that needs
        // the context, so the connection string is read from that scope's provider rather than
        // fixed at startup.
        services.AddDbContext<InteroperabilityDbContext>((provider, builder) =>
        {
            var cs = provider.GetRequiredService<Common.Infrastructure.DataAccess.IPostgreSqlConnectionStringProvider>().NVisionDotNetConnectionString;
            // The model snapshot was written by an older EF Core, which only logged pending model changes.
            builder.ConfigureWarnings(w => w.Ignore(Microsoft.EntityFrameworkCore.Diagnostics.RelationalEventId.PendingModelChangesWarning));
            builder.UseNpgsql(cs, options =>
            {
                // Migrations are looked up in the assembly that defines InteroperabilityDbContext.
                options.MigrationsAssembly(typeof(InteroperabilityDbContext).Assembly.GetName().Name);
                // The history table lives in the interoperability schema, so this context records
                // its applied migrations apart from any other context that keeps a history table
                // in the same database.
                options.MigrationsHistoryTable("__EFMigrationsHistory", "interoperability");
            });
        }, contextLifetime: ServiceLifetime.Scoped, optionsLifetime: ServiceLifetime.Scoped);
        // Both interfaces forward to the concrete scoped context instead of registering their own.
        // Within one scope all three service types therefore give the same instance and share one
        // change tracker; a separate AddDbContext for each would give separate contexts.
        services.AddScoped<IInteroperabilityDbContext>(provider => provider.GetRequiredService<InteroperabilityDbContext>());
        services.AddScoped<INVisionPublicDbContext>(provider => provider.GetRequiredService<InteroperabilityDbContext>());
        return services;
    }

    /// <summary>
    /// Each repository is new per resolution, but all of them take the scoped
    /// InteroperabilityDbContext of the scope that resolves them.
    /// </summary>
    private static IServiceCollection AddRepositories(this IServiceCollection services)
    {
        services.AddTransient<IUserGroupRepository, UserGroupRepository>();
        services.AddTransient<IUserRepository, UserRepository>();
        services.AddTransient<IDeviceRepository, DeviceRepository>();
        services.AddTransient<IDepartmentRepository, DepartmentRepository>();
        return services;
    }

    private static IServiceCollection AddInteroperabilityAuthorizationHandlers(this IServiceCollection services)
    {
        // AddHttpContextAccessor registers IHttpContextAccessor as a singleton and does nothing if
        // one is already registered.
        services.AddHttpContextAccessor();
        // This adds one more IAuthorizationHandler rather than replacing any: ASP.NET Core runs
        // every registered handler for each authorization check. The scoped lifetime lets the
        // handler depend on scoped services.
        services.AddScoped<IAuthorizationHandler, DeviceAccessAuthorizationHandler>();
        return services;
    }
}
