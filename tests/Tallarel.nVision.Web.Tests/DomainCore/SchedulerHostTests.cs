/*
 * Wires the in-memory scheduler into a Windsor container with two jobs, starts it through
 * AddAndStart, and checks that the cron job runs and stops after Stop completes. The plain job
 * must never run. Both jobs count their runs in static fields that live for the whole test
 * process.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;
using Quartz;
using Quartz.Impl;
using Quartz.Spi;
using Tallarel.BusinessView.Scheduler;
using Tallarel.Core.Domain;
using Tallarel.Core.Infra.Helper;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Host;
using Tallarel.nVision.Web.Scheduler;
using Xunit;

namespace Tallarel.nVision.Web.Tests.DomainCore
{
    /// <summary>
    /// The in-memory scheduler as the service starts and stops it among its task hosts.
    /// </summary>
    public class SchedulerHostTests
    {
        /// <summary>
        /// Runs is static and incremented with Interlocked because scheduler threads run the job
        /// while the test thread reads the count.
        /// </summary>
        public class CronJob : ICronExecutable
        {
            public static int Runs;

            public void Execute() => Interlocked.Increment(ref Runs);
        }

        public class PlainJob : IExecutable
        {
            public static int Runs;

            public void Execute() => Interlocked.Increment(ref Runs);
        }

        /// <summary>
        /// Returns the Quartz cron expression for every second, for every runner type, so a cron
        /// job fires within about a second of start.
        /// </summary>
        private class EverySecond : IRunnerConfigProvider
        {
            public string Get(System.Type runnerType) => "* * * * * ?";
        }

        /// <summary>
        /// Registered as the scoped IOriginCoreContext; its methods do nothing.
        /// </summary>
        private class JobOrigin : IOriginCoreContext
        {
            public void SetJob()
            {
            }

            public void SetNVision()
            {
            }
        }

        [Fact]
        public void StartRunsTheCronJobsAndStopEndsThem()
        {
            var container = new WindsorContainer();
            // CollectionResolver lets the container inject every registered IJob as a collection.
            container.Kernel.Resolver.AddSubResolver(new CollectionResolver(container.Kernel));
            container.Register(
                Component.For<IWindsorContainer>().Instance(container),
                Component.For<IRunnerConfigProvider>().Instance(new EverySecond()),
                Component.For<IJobFactory>().ImplementedBy<WindsorJobFactory>(),
                Component.For<ISchedulerFactory>().Instance(new StdSchedulerFactory(new NameValueCollection
                {
                    ["quartz.scheduler.instanceName"] = "DomainCoreSchedulerHostTests",
                    ["quartz.threadPool.threadCount"] = "1"
                })),
                Component.For<IOriginCoreContext>().ImplementedBy<JobOrigin>().LifestyleScoped(),
                Component.For<CronJob>().LifestyleScoped(),
                Component.For<PlainJob>().LifestyleScoped(),
                Component.For<Job<CronJob>, IJob>().ImplementedBy<Job<CronJob>>().LifestyleTransient(),
                Component.For<Job<PlainJob>, IJob>().ImplementedBy<Job<PlainJob>>().LifestyleTransient(),
                Component.For<InMemorySchedulerService>());
            var taskHosts = new List<ITaskHostDisposable>();

            // After AddAndStart the list holds exactly one host, and the next asserts expect it to
            // be running.
            taskHosts.AddAndStart<InMemorySchedulerService>(container);

            // Waits up to 5 s for the every-second trigger to fire at least once.
            Assert.True(SpinWait.SpinUntil(() => CronJob.Runs > 0, 5000));
            Assert.True(taskHosts.Single().IsRunning);

            // Stop returns tasks; after all of them complete, the count is read and the 2 s pause
            // allows about two more firings, none of which may happen.
            Task.WaitAll(taskHosts.Single().Stop().ToArray());
            var runs = CronJob.Runs;
            Thread.Sleep(2000);

            Assert.Equal(runs, CronJob.Runs);
            // PlainJob implements IExecutable rather than ICronExecutable, and it is expected
            // never to run.
            Assert.Equal(0, PlainJob.Runs);
        }
    }
}
