/*
 * Wires the shared infrastructure into the dependency-injection container in layers.
 * AddCommonInfrastructureServices runs once per runtime and registers settings, messaging, MediatR
 * pipeline behaviors, exception handlers and hosted services. AddStartupServices adds the startup
 * hosted services, and AddUnitOfWork<TDbContext> runs once per module database context to add that
 * module's unit of work and messaging services, keyed to the context. Several of those per-module
 * factories resolve unkeyed services that only the common method registers, such as
 * ICommandScheduler, IPendingMessageQueue and IInMemoryCommandPublisher. Both calls must therefore
 * be made on the same collection before the container is built.
 */
using Tallarel.nVisionDotNet.Common.App.DataAccess;
using Tallarel.nVisionDotNet.Common.App.Extensions;
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.App.Messaging;
using Tallarel.nVisionDotNet.Common.App.Repositories;
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization;
using Tallarel.nVisionDotNet.Common.Infrastructure.Authorization.Services;
using Tallarel.nVisionDotNet.Common.Infrastructure.Behaviors;
using Tallarel.nVisionDotNet.Common.Infrastructure.ExceptionHandlers;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.Repositories;
using Tallarel.nVisionDotNet.Common.Infrastructure.DataAccess.DbContexts;
using Tallarel.nVisionDotNet.Common.Infrastructure.JsonRpcConnector;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.CommandDispatching;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.DomainEvents;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.InMemoryCommands.Channels;
using Tallarel.nVisionDotNet.Common.Infrastructure.Messaging.Commands;
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules;
using Tallarel.nVisionDotNet.Common.Infrastructure.Settings;
using Tallarel.nVisionDotNet.Common.Contracts.Commands;
using Tallarel.nVisionDotNet.Common.Contracts.Responses;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Adds common infrastructure services that are available for all runtimes (<b>including DbMigrator</b>).
    /// </summary>
    public static IServiceCollection AddCommonInfrastructureServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.Configure<PostgreSqlSettings>(configuration.GetSection("PostgreSqlSettings"));
        services.Configure<JsonRpcSettings>(configuration.GetSection("JsonRpcSettings"));
        services.AddSingleton<IPostgreSqlConnectionStringProvider, PostgreSqlConnectionStringProvider>();
        
        // Registers the shared messaging services, including the command scheduler, the pending
        // message queue and the in-memory publisher, which each module's AddUnitOfWork factories
        // later resolve without a key.
        AddMessagingServices(services, configuration);

        // MediatR runs open-generic behaviors in registration order, so logging is outermost and
        // the unit-of-work behavior sits innermost, next to the handler; reordering these lines
        // changes which behavior sees the others' results and exceptions.
        services.AddScoped(typeof(IPipelineBehavior<,>), typeof(LoggingBehavior<,>));
        services.AddScoped(typeof(IPipelineBehavior<,>), typeof(ValidationBehavior<,>));
        services.AddScoped(typeof(IPipelineBehavior<,>), typeof(UnitOfWorkBehavior<,>));

        // Special handlers for application exceptions
        services.AddExceptionHandler<BusinessExceptionHandler>();
        services.AddExceptionHandler<ValidationExceptionHandler>();

        // Special handlers for custom exceptions - common for all modules
        services.AddExceptionHandler<UnauthorizedAccessExceptionHandler>();
        // Exception handlers are tried in the order they are added until one reports the exception
        // as handled, so these come before the handlers for CommonErrorCode added next.
        services.AddExceptionHandler<NotFoundExceptionHandler>();

        // Special handlers for custom exceptions - specific for the Common module
        services.AddExceptionHandlers<CommonErrorCode>();

        services.AddAuthorizationHandlers();
        
        services.AddHostedService<JsonRpcBackgroundService>();
        services.AddMemoryCache();
        // AddMemoryCache adds a process-wide IMemoryCache, and the session cache service is a
        // singleton, so one instance serves every request and scope.
        services.AddSingleton<IUserSessionCacheService, UserSessionCacheService>();
        return services;
    }

    /// <summary>
    /// Adds startup services that are available for all server runtimes (<b>not DbMigrator</b>).
    /// </summary>
    public static IServiceCollection AddStartupServices(this IServiceCollection services, IConfiguration configuration)
    {
        services.Configure<BackgroundStartupServiceSettings>(configuration.GetSection("BackgroundStartupServiceSettings"));
        services.AddSingleton<IStartupService, StartupService>();
        services.AddHostedService<StartupService>();
        // The host starts hosted services in registration order, so StartupService begins before
        // BackgroundStartupService.
        services.AddHostedService<BackgroundStartupService>();
        
        return services;
    }

    /// <summary>
    /// Adds module-level Unit of Work as scoped to the module.
    /// </summary>
    public static IServiceCollection AddUnitOfWork<TDbContext>(this IServiceCollection services)
        where TDbContext : BaseDbContext<TDbContext>
    {
        // The unit of work is registered keyed for TDbContext; the messaging factories below look
        // it up by the same key, so each module's services get the unit of work bound to their own
        // context.
        services.AddScopedForModule<IUnitOfWork, UnitOfWork<TDbContext>, TDbContext>();
        
        services.AddMessagingServices<TDbContext>();
        
        return services;
    }

    /// <summary>
    /// Adds a generic repository as transient.
    /// </summary>
    public static IServiceCollection AddRepository<T, TKey, TDbContext>(this IServiceCollection services)
        where T : class, IEntity<TKey>
        where TDbContext : DbContext
    {
        // Each resolution creates a new repository; if the same T and TKey are registered for two
        // contexts, a single IGenericRepository<T, TKey> resolves to the last registration.
        services.AddTransient<IGenericRepository<T, TKey>, GenericRepository<T, TKey, TDbContext>>();
        return services;
    }
    
    
    /// <summary>
    /// Adds common <see cref="IExceptionHandler"/>s plus those responsible for translating exceptions to
    /// the common response errors.
    /// </summary>
    public static IServiceCollection AddExceptionHandlers<TErrorCode>(this IServiceCollection services)
    {
        // Tried after any handlers added earlier on the collection and in the order written here,
        // so the first one that handles an exception hides it from the ones below.
        services.AddExceptionHandler<NotFoundExceptionHandler<TErrorCode>>();
        services.AddExceptionHandler<ApplicationRuleExceptionHandler<TErrorCode>>();
        services.AddExceptionHandler<ConflictExceptionHandler<TErrorCode>>();
        services.AddExceptionHandler<DbUpdateConcurrencyExceptionHandler>();
        services.AddExceptionHandler<ForbiddenExceptionHandler<TErrorCode>>();

        return services;
    }

    /// <summary>
    /// One singleton instance is exposed as both TService and IJsonRpcConnector through forwarding
    /// factories, so both service types share that instance; mapping TService straight to
    /// TImplementation would create a second one.
    /// </summary>
    public static IServiceCollection AddJsonRpcConnector<TService, TImplementation>(this IServiceCollection services)
        where TService : class
        where TImplementation : class, TService, IJsonRpcConnector
    {
        services.AddSingleton<TImplementation>();
        services.AddSingleton<TService>(provider => provider.GetRequiredService<TImplementation>());
        services.AddSingleton<IJsonRpcConnector>(provider => provider.GetRequiredService<TImplementation>());

        return services;
    }

    /// <summary>
    /// Every call adds another IJsonRpcConnector entry, so resolving
    /// IEnumerable&lt;IJsonRpcConnector&gt; returns one instance per registered connector.
    /// </summary>
    public static IServiceCollection AddJsonRpcConnector<TImplementation>(this IServiceCollection services)
        where TImplementation : class, IJsonRpcConnector
    {
        services.AddSingleton<TImplementation>();
        services.AddSingleton<IJsonRpcConnector>(provider => provider.GetRequiredService<TImplementation>());
        
        return services;
    }
    
    private static IServiceCollection AddMessagingServices(this IServiceCollection services, IConfiguration configuration)
    {
        // The contracts assembly is located through the ICommand type, so the serializer knows the
        // shared command and response types; each module's own assemblies are added later by the
        // generic overload.
        var contractsAssembly = typeof(ICommand).Assembly;
        services.AddJsonPolymorphicSerializer([contractsAssembly]);

        services.AddScoped<ICommandScheduler, CommandScheduler>();
        services.AddScoped<IPendingMessageAppender, PendingMessageAppender>();
        services.AddScoped<IPartitionKeyGenerator, PartitionKeyGenerator>();
        services.AddScoped<ICommandRowMapper, CommandRowMapper>();
        services.AddScoped<IJsonMessageSerializer, JsonMessageSerializer>();
        services.AddScoped<IPendingMessageQueue, PendingMessageQueue>();
        services.AddTransient<IInMemoryCommandScheduler, InMemoryCommandScheduler>();
        
        AddCommandDispatchingServices(services, configuration);
        AddInMemoryCommandDispatchingServices(services, configuration);
        return services;
    }

    private static IServiceCollection AddMessagingServices<TDbContext>(this IServiceCollection services)
        where TDbContext : BaseDbContext<TDbContext>
    {
        // Assemblies are taken from the one that defines TDbContext, so each module call adds that
        // module's message types to the serializer.
        var assemblies = typeof(TDbContext).Assembly.GetReferencedTallarelAssemblies();
        services.AddJsonPolymorphicSerializer(assemblies);
        
        // The factory receives the module's service key and uses it to pick that module's
        // IUnitOfWork, while ICommandScheduler is the shared unkeyed service.
        services.AddScopedForModule<IPersistingCommandScheduler, TDbContext>((provider, serviceKey) =>
            new PersistingCommandScheduler(
                provider.GetRequiredService<ICommandScheduler>(),
                provider.GetRequiredKeyedService<IUnitOfWork>(serviceKey)));
        
        // Resolves the keyed IDomainEventsAccessor registered below; the order of registration
        // does not matter, because keyed lookups happen when the factory runs, not when it is
        // added.
        services.AddScopedForModule<IDomainEventManager, TDbContext>((provider, serviceKey) =>
            new DomainEventManager(
                provider.GetRequiredKeyedService<IDomainEventsAccessor>(serviceKey),
                provider.GetRequiredService<MediatR.IMediator>()));
        
        services.AddScopedForModule<IDomainEventsAccessor, DomainEventsAccessor<TDbContext>, TDbContext>();

        // Mixes shared and keyed dependencies: the queue and the in-memory publisher are unkeyed,
        // while the external message context and the command manager come from this module's key.
        services.AddScopedForModule<IPendingMessageManager, TDbContext>((provider, serviceKey) =>
            new PendingMessageManager(
                provider.GetRequiredService<IPendingMessageQueue>(),
                provider.GetRequiredKeyedService<IExternalMessageContext>(serviceKey),
                provider.GetRequiredKeyedService<IModuleCommandManager>(serviceKey),
                provider.GetRequiredService<IInMemoryCommandPublisher>()));

        services.AddScopedForModule<IExternalMessageContext, ExternalMessageContext<TDbContext>, TDbContext>();

        AddCommandDispatchingServices<TDbContext>(services);

        return services;
    }
    
    /// <summary>
    /// GetExecutingAssembly is the assembly holding this code, so only validators defined in this
    /// infrastructure assembly are scanned here.
    /// </summary>
    private static IServiceCollection AddCommandDispatchingServices(this IServiceCollection services, IConfiguration configuration)
    {
        // Settings
        services.Configure<CommandDispatchingSettings>(configuration.GetSection("CommandDispatchingSettings"));
        
        // Validators
        services.AddValidatorsFromAssembly(System.Reflection.Assembly.GetExecutingAssembly());
        
        // Registering application command handlers
        services.AddSingleton<IApplicationCommandManager, ApplicationCommandManager>();
        services.AddSingleton<ICommandProcessor, CommandProcessor>();
        
        // Command dispatching background service
        services.AddHostedService<CommandDispatcherBackgroundService>();

        return services;
    }
    
    private static IServiceCollection AddCommandDispatchingServices<TDbContext>(this IServiceCollection services)
        where TDbContext : BaseDbContext<TDbContext>
    {
        services.AddSingletonForModule<IModuleCommandManager, ModuleCommandManager<TDbContext>, TDbContext>();
        // The keyed singleton is exposed again without a key, returning the same instance. Because
        // this runs once per module, IEnumerable<IModuleCommandManager> yields one manager per
        // module, and a single unkeyed resolution returns the last module's manager.
        services.AddSingleton<IModuleCommandManager>(provider => provider.GetRequiredServiceForModule<IModuleCommandManager, TDbContext>());
        
        // Unkeyed and added once per module, so resolving IEnumerable<ICommandOutboxCleaner> in a
        // scope yields one cleaner per module context.
        services.AddScoped<ICommandOutboxCleaner, CommandOutboxCleaner<TDbContext>>();
        
        return services;
    }

    /// <summary>
    /// Two singleton channels, main and retry, each get their own hosted dispatcher; the publisher,
    /// processors and exception handler are singletons, so all scopes share the same channels.
    /// </summary>
    private static IServiceCollection AddInMemoryCommandDispatchingServices(this IServiceCollection services, IConfiguration configuration)
    {
        // Settings
        services.Configure<InMemoryCommandDispatchingSettings>(configuration.GetSection("InMemoryCommandDispatchingSettings"));
        
        // Channel
        services.AddSingleton<MainInMemoryCommandChannel>();
        services.AddSingleton<RetryInMemoryCommandChannel>();
        services.AddSingleton<IInMemoryCommandPublisher, InMemoryCommandPublisher>();
        
        // Registering message handlers
        services.AddSingleton<IInMemoryCommandProcessor, InMemoryCommandProcessor>();
        services.AddSingleton<IInMemoryCommandRetryProcessor, InMemoryCommandRetryProcessor>();
        services.AddSingleton<IInMemoryCommandExceptionHandler, InMemoryCommandExceptionHandler>();

        // Background services
        services.AddHostedService<InMemoryCommandDispatcherBackgroundService>();
        services.AddHostedService<InMemoryCommandRetryDispatcherBackgroundService>();

        return services;
    }
    
    private static IServiceCollection AddAuthorizationHandlers(this IServiceCollection services)
    {
        services.AddSingleton<IAuthorizationHandler, ProgramModeAuthorizationHandler>();
        
        return services;
    }
}
