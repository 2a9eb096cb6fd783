/*
 * Runs every registered background module initializer once, in the background. Initializers are
 * resolved from one DI scope and grouped by module name. The groups run concurrently up to the
 * configured degree of parallelism, while the initializers inside a group run one after another.
 * Failures are logged and counted instead of rethrown, and the per-module counts add up to a
 * shared total that picks the final log message.
 */
using Tallarel.nVisionDotNet.Common.Infrastructure.Modules.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Tallarel.nVisionDotNet.Common.Infrastructure.Modules;

public class BackgroundStartupService : BackgroundService
{
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly IOptions<BackgroundStartupServiceSettings> _settings;

    /// <summary>
    /// Shared by concurrent module groups, so it is only updated through Interlocked.
    /// </summary>
    private int _errorCount = 0;

    public BackgroundStartupService(IServiceScopeFactory serviceScopeFactory,
        IOptions<BackgroundStartupServiceSettings> settings)
    {
        _serviceScopeFactory = serviceScopeFactory;
        _settings = settings;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // The scope, and the initializers resolved from it, live until every module group has
        // finished.
        await using var serviceScope = _serviceScopeFactory.CreateAsyncScope();

        var logger = serviceScope.ServiceProvider
            .GetRequiredService<ILogger<BackgroundStartupService>>();

        var moduleInitializers = serviceScope.ServiceProvider
            .GetServices<IBackgroundModuleInitializer>()
            .ToList();

        // GroupBy orders modules by their first registered initializer and keeps registration
        // order inside each module.
        var byModuleName = moduleInitializers
            .GroupBy(m => m.GetModuleName());

        logger.LogInformation("Starting background module initializers...");

        // With the default of three, modules A, B and C start together and D waits for one of them
        // to finish. A cancelled token stops new groups from starting and makes ForEachAsync
        // throw, which skips the summary log below.
        await Parallel.ForEachAsync(
            byModuleName,
            new ParallelOptions
            {
                MaxDegreeOfParallelism = _settings.Value.MaxDegreeOfParallelism,
                CancellationToken = stoppingToken
            },
            (moduleInitializers, token) =>
                ExecuteModuleInitializers(moduleInitializers, logger, token)
        );

        if (_errorCount == 0)
        {
            logger.LogInformation("Background module initializers have finished successfully.");
        }
        else
        {
            logger.LogWarning("Background module initializers have finished with {ErrorCount} errors.",
                _errorCount);
        }
    }

    private async ValueTask ExecuteModuleInitializers(
        IGrouping<string, IBackgroundModuleInitializer> moduleInitializers,
        ILogger logger,
        CancellationToken cancellationToken)
    {
        // The count is kept locally and added once at the end, so the shared total is touched a
        // single time per module.
        var errorCount = 0;
        var moduleName = moduleInitializers.Key;

        logger.LogDebug("Initializing module in the background: {ModuleName}.", moduleName);

        foreach (var moduleInitializer in moduleInitializers)
        {
            var moduleInitializerTypeName = moduleInitializer.GetFriendlyTypeName();
            using var scope = logger.BeginScope($"{moduleName}: {moduleInitializerTypeName}");

            try
            {
                logger.LogInformation("Starting background module initializer {ModuleInitializerType}.",
                    moduleInitializerTypeName);

                // A cancellation exception here is caught below like any other failure and
                // counted, and the next initializer still runs.
                await moduleInitializer.InitializeAsync(cancellationToken);

                logger.LogInformation(
                    "Background module initializer {ModuleInitializerType} has completed successfully.",
                    moduleInitializerTypeName);
            }
            catch (Exception ex)
            {
                logger.LogError(ex,
                    "Background module initializer {ModuleInitializerType} failed.",
                    moduleInitializerTypeName);

                errorCount++;
            }
        }

        // Avoiding thread safety risk with each module ExecuteModuleInitializers being separate task
        Interlocked.Add(ref _errorCount, errorCount);

        if (errorCount == 0)
        {
            logger.LogDebug(
                "Module {ModuleName} initialization in the background has finished successfully.",
                moduleName);
        }
        else
        {
            logger.LogWarning(
                "Module {ModuleName} initialization in the background has finished with {ErrorCount} errors.",
                moduleName, errorCount);
        }
    }
}
