/*
 * Registers the job runner as a hosted service along with its settings, clock and signal. It also
 * registers the command outbox purge as a cron job whose settings come from that job's own
 * subsection of the runner settings.
 */
using Tallarel.nVisionDotNet.Scheduling.App;
using Tallarel.nVisionDotNet.Scheduling.App.Maintenance.PurgeExpiredCommandOutbox;
using Tallarel.nVisionDotNet.Scheduling.Infrastructure.Runner;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System;

namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Extensions.DependencyInjection;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddJobRunner(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        services.Configure<JobRunnerSettings>(
            configuration.GetSection("JobRunnerSettings"));

        // TryAdd keeps any TimeProvider already registered, and the AddCronJob factories resolve
        // that same clock.
        services.TryAddSingleton(TimeProvider.System);

        services.AddSingleton<JobRunnerSignal>();
        // Points the interface at the same singleton, so both types resolve to one shared signal
        // object.
        services.AddSingleton<IJobRunnerSignal>(sp =>
            sp.GetRequiredService<JobRunnerSignal>());

        services.AddHostedService<JobRunner>();

        return services;
    }

    public static IServiceCollection AddCommandOutboxCleanup(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        services.Configure<CommandOutboxCleanupSettings>(
            configuration.GetSection("JobRunnerSettings:Jobs:purge-expired-command-outbox"));

        // Defaults to running daily at 03:30 with a 30-minute timeout.
        services.AddCronJob<PurgeExpiredCommandOutboxJob>(
            name: "purge-expired-command-outbox",
            defaultCron: "30 3 * * *",
            defaultTimeout: TimeSpan.FromMinutes(30));

        return services;
    }
}
