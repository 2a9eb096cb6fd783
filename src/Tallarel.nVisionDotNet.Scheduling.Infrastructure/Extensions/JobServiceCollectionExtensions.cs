/*
 * Registers jobs with the container. Each AddCronJob call adds the job as scoped, plus a singleton
 * IJobFactory that builds a CronJobFactory from the bound runner settings and the registered
 * TimeProvider.
 */
using Tallarel.nVisionDotNet.Scheduling.App;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System;

namespace Tallarel.nVisionDotNet.Scheduling.Infrastructure.Extensions;

public static class JobServiceCollectionExtensions
{
    public static IServiceCollection AddJobFactory<TFactory>(
        this IServiceCollection services)
        where TFactory : class, IJobFactory
    {
        services.AddSingleton<IJobFactory, TFactory>();
        return services;
    }

    public static IServiceCollection AddCronJob<TJob>(
        this IServiceCollection services,
        string name,
        string defaultCron,
        TimeSpan? defaultTimeout = null)
        where TJob : class, ICronJob
    {
        // Scoped, so each resolution scope gets its own job instance.
        services.AddScoped<TJob>();

        // Uses AddSingleton rather than TryAdd, so repeated calls add one IJobFactory per job
        // alongside any added by AddJobFactory.
        services.AddSingleton<IJobFactory>(serviceProvider =>
        {
            var options = serviceProvider.GetRequiredService<IOptions<JobRunnerSettings>>().Value;
            var timeProvider = serviceProvider.GetRequiredService<TimeProvider>();

            return new CronJobFactory<TJob>(
                name,
                defaultCron,
                defaultTimeout,
                options,
                timeProvider);
        });

        return services;
    }
}
