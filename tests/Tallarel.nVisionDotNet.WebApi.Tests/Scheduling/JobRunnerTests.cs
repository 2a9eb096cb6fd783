/*
 * Starts the scheduling module's hosted services on a fake clock, adds a cron job due every
 * minute, and steps the clock forward to check that the job runs once per due minute under a
 * system-user call context. The job writes the clock time and the system-user flag into a shared
 * Runs list. The test polls that list under the same lock to know the runner has caught up before
 * it advances again. Hosted services are stopped before the runs are asserted.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Time.Testing;
using Tallarel.nVisionDotNet.Common.App.Extensions.DependencyInjection;
using Tallarel.nVisionDotNet.Common.Contracts.Context;
using Tallarel.nVisionDotNet.Scheduling.Api;
using Tallarel.nVisionDotNet.Scheduling.App;
using Tallarel.nVisionDotNet.Scheduling.Infrastructure.Extensions;
using Xunit;

namespace Tallarel.nVisionDotNet.WebApi.Tests.Scheduling;

public class JobRunnerTests
{
    /// <summary>
    /// A named subclass lets the list be registered and resolved as its own singleton type.
    /// </summary>
    private sealed class Runs : List<(DateTimeOffset At, bool AsSystem)>;

    private sealed class MinuteJob(Runs runs, TimeProvider time, CallContext callContext) : ICronJob
    {
        public Task<JobResult> ExecuteAsync(CancellationToken cancellationToken)
        {
            // Locked because RunnerIsWaiting reads the same list from the test.
            lock (runs) runs.Add((time.GetUtcNow(), callContext.GetIsSystemUser()));
            return Task.FromResult(JobResult.Completed);
        }
    }

    [Fact]
    public async Task Scheduling_module_runs_a_cron_job_once_per_due_time_in_a_system_scope()
    {
        // Ten seconds past midnight, so with 10-second steps the first whole minute, 00:01:00,
        // falls at start plus 50 s.
        var start = new DateTimeOffset(2025, 1, 1, 0, 0, 10, TimeSpan.Zero);
        var time = new FakeTimeProvider(start);
        var runs = new Runs();
        var configuration = new ConfigurationBuilder().Build();
        var services = new ServiceCollection()
            .AddLogging()
            .AddSingleton<TimeProvider>(time)
            .AddSingleton(runs)
            .AddCommonApplicationServices(configuration);
        new SchedulingModule().RegisterServices(services, configuration);
        services.AddCronJob<MinuteJob>("minute", "* * * * *");
        await using var provider = services.BuildServiceProvider();
        var hostedServices = provider.GetServices<IHostedService>().ToList();
        foreach (var hostedService in hostedServices) await hostedService.StartAsync(CancellationToken.None);

        // Fake time moves on in 10 s steps until 00:02:30: the job is due at 00:01 and 00:02.
        for (var now = start; now < start.AddSeconds(140); now = time.GetUtcNow())
        {
            time.Advance(TimeSpan.FromSeconds(10));
            // Waits up to 500 × 10 ms for the expected count. The fixed delay below gives a
            // duplicate run time to appear.
            for (var i = 0; i < 500 && !RunnerIsWaiting(); i++) await Task.Delay(10);
            await Task.Delay(30);
        }

        foreach (var hostedService in hostedServices) await hostedService.StopAsync(CancellationToken.None);
        Assert.Collection(runs,
            run => Assert.Equal((start.AddSeconds(50), true), run),
            run => Assert.Equal((start.AddSeconds(110), true), run));

        bool RunnerIsWaiting()
        {
            // Expected count is 0 before start+50 s (00:01:00), 1 from then, and 2 from start+110
            // s (00:02:00).
            lock (runs) return runs.Count == (time.GetUtcNow() >= start.AddSeconds(110) ? 2 : time.GetUtcNow() >= start.AddSeconds(50) ? 1 : 0);
        }
    }
}
