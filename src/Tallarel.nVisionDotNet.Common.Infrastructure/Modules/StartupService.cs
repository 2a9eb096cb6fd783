/*
 * Runs every registered foreground module initializer during host start, one module at a time and
 * one initializer at a time, inside a single DI scope. Because the work runs in StartAsync, host
 * start waits for it. The first initializer that throws is logged and rethrown, which stops the
 * remaining initializers and fails startup. StopAsync has nothing to undo.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Modules;

public class StartupService : IHostedService, IStartupService
{
    private readonly IServiceScopeFactory _serviceScopeFactory;

    public StartupService(IServiceScopeFactory serviceScopeFactory)
    {
        _serviceScopeFactory = serviceScopeFactory;
    }

    public async Task StartAsync(CancellationToken cancellationToken)
    {
        // The scope is disposed when StartAsync exits, including when an initializer failure is
        // rethrown.
        await using var serviceScope = _serviceScopeFactory.CreateAsyncScope();
        var logger = serviceScope.ServiceProvider.GetRequiredService<ILogger<StartupService>>();

        // The GroupBy below enumerates this once and orders modules by their first registered
        // initializer.
        var moduleInitializers = serviceScope.ServiceProvider.GetServices<IModuleInitializer>();
        var byModuleName = moduleInitializers.GroupBy(m => m.GetModuleName());

        logger.LogInformation("Starting module initializers...");

        foreach (var moduleInitializersPerModule in byModuleName)
        {
            var moduleName = moduleInitializersPerModule.Key;

            logger.LogDebug("Initializing module: {ModuleName}.", moduleName);

            foreach (var moduleInitializer in moduleInitializersPerModule)
            {
                var moduleInitializerTypeName = moduleInitializer.GetFriendlyTypeName();
                using var scope = logger.BeginScope($"{moduleName}: {moduleInitializerTypeName}");

                try
                {
                    logger.LogInformation("Starting module initializer {ModuleInitializerType}.",
                        moduleInitializerTypeName);

                    // The host's startup token is passed through, so cancelling host start reaches
                    // each initializer.
                    await moduleInitializer.InitializeAsync(cancellationToken);

                    logger.LogInformation("Module initializer {ModuleInitializerType} has completed successfully.",
                        moduleInitializerTypeName);
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Module initializer {ModuleInitializerType} has failed.",
                        moduleInitializerTypeName);

                    // Rethrowing means no later initializer or module runs, and the success log
                    // lines are skipped.
                    throw;
                }
            }

            logger.LogDebug("Module {ModuleName} has been initialized successfully.", moduleName);
        }

        logger.LogInformation("Module initializers have finished successfully.");
    }

    public Task StopAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }
}
