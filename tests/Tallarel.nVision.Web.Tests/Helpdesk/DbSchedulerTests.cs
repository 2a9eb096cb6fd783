/*
 * Runs the Helpdesk database scheduler against a real PostgreSQL database, inside a schema created
 * for this run and wired through a Windsor container with the scheduler's own installer. Small
 * test classes supply the job priorities, the connection settings and a job origin, and the job
 * type records each run into a shared static queue. The test plans three jobs with one due time
 * before starting the scheduler and unschedules one of them. It then waits on the queue to check
 * which jobs ran, in which order, and that their fire time arrived as UTC.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Model;
using Tallarel.Helpdesk.Scheduler;
using Tallarel.nVision.Web.DomainCore;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The Helpdesk's database scheduler as the SLA schedulers call it, on PostgreSQL in a schema
    /// of its own.
    /// </summary>
    public class DbSchedulerTests
    {
        /// <summary>
        /// Execute reads both "Name" and "ScheduledFireTimeUtc" from Data, but the test's
        /// dictionaries carry only "Name", so the fire time has to come from the scheduler; without
        /// it the cast or lookup throws.
        /// </summary>
        public class RecordingJob : IExecutable, IJobDataContainer
        {
            /// <summary>
            /// Static, so every job instance the container creates per scope adds to one queue;
            /// BlockingCollection lets the test block on TryTake with a timeout.
            /// </summary>
            public static readonly BlockingCollection<string> Runs = new BlockingCollection<string>();

            public IDictionary<string, object> Data { get; set; }

            /// <summary>
            /// A run of the day-off job adds "dayoff@Utc": the name plus the DateTimeKind of the
            /// fire time, so the assertion also checks that the kind survives the store.
            /// </summary>
            public void Execute() =>
                Runs.Add((string)Data["Name"] + "@" + ((DateTime)Data["ScheduledFireTimeUtc"]).Kind);
        }

        /// <summary>
        /// Only the ranking matters. Free-work-day jobs get 100, weekly ones 50 and the overrun job
        /// 0, and the test expects the 100 job to run before the 0 job.
        /// </summary>
        private class Priorities : IDbSchedulerConfig
        {
            public int FreeWorkDayEndedJobPriority => 100;
            public int FreeWorkDayStartedJobPriority => 100;
            public int MetricOverRunJobPriority => 0;
            public int WeekWorkDayEndedJobPriority => 50;
            public int WeekWorkDayStartedJobPriority => 50;
        }

        /// <summary>
        /// Registered scoped as the IOriginCoreContext; both setters do nothing, so a running job
        /// sets no origin.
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

        private class TestDb : IRdbmsConfig
        {
            /// <summary>
            /// Takes the whole connection string from TALLAREL_TEST_DB when that variable is set,
            /// and a local default otherwise; the properties below only read parts of it.
            /// </summary>
            private readonly NpgsqlConnectionStringBuilder _db = new NpgsqlConnectionStringBuilder(
                Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ??
                "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");

            /// <summary>
            /// The schema is the only per-test setting; the pool sizes and timeouts are fixed.
            /// </summary>
            public TestDb(string schema) => DefaultSchema = schema;
            public string Database => _db.Database;
            public string DefaultSchema { get; }
            public string Host => _db.Host;
            public TimeSpan MigrationTimeout => TimeSpan.FromMinutes(1);
            public string Password => _db.Password;
            public int Port => _db.Port;
            public TimeSpan RawCommandTimeout => TimeSpan.FromMinutes(1);
            public bool SeedAutomationData => false;
            public bool SeedInitialData => false;
            public string UserName => _db.Username;
            public TimeSpan DbCommandTimeout => TimeSpan.FromSeconds(30);
            public int DbConnectionTimeout => 15;
            public int DbConnectionLifetime => 60;
            public int DbPoolMaxSize => 10;
            public int DbPoolMinSize => 0;
            public TimeSpan CourierCommandTimeout => DbCommandTimeout;
            public int CourierConnectionTimeout => 15;
            public int CourierConnectionLifetime => 60;
            public int CourierPoolMaxSize => 1;
            public int CourierPoolMinSize => 0;
            public TimeSpan BackgroundCommandTimeout => DbCommandTimeout;
            public int BackgroundConnectionTimeout => 15;
            public int BackgroundConnectionLifetime => 60;
            public int BackgroundPoolMaxSize => 10;
            public int BackgroundPoolMinSize => 0;
        }

        [Fact]
        public void PlannedJobsFireWithTheirDataByPriorityAndUnscheduledOnesDoNot()
        {
            // The first eight characters of a GUID's "N" form are hex digits, so every run gets
            // its own schema and cannot see jobs stored by another run.
            var db = new TestDb("hd_scheduler_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            // A plain connection built from the same settings creates the schema before anything
            // resolves the scheduler, which works inside DefaultSchema.
            using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder { Host = db.Host, Port = db.Port, Username = db.UserName, Password = db.Password, Database = db.Database }.ConnectionString))
            {
                connection.Open();
                new NpgsqlCommand($"CREATE SCHEMA \"{db.DefaultSchema}\"", connection).ExecuteNonQuery();
            }

            var container = new WindsorContainer();
            // CollectionResolver lets Windsor fill dependencies on arrays or lists with all
            // components registered for the element type.
            container.Kernel.Resolver.AddSubResolver(new CollectionResolver(container.Kernel));
            // The container registers itself and the test doubles before the installer runs, so
            // the installer's components can resolve them; RecordingJob is reachable both as
            // itself and as IExecutable.
            container.Register(
                Component.For<IWindsorContainer>().Instance(container),
                Component.For<IRdbmsConfig>().Instance(db),
                Component.For<IDbSchedulerConfig>().Instance(new Priorities()),
                Component.For<IOriginCoreContext>().ImplementedBy<JobOrigin>().LifestyleScoped(),
                Component.For<RecordingJob, IExecutable>().LifestyleScoped());
            container.Install(new Tallarel.Helpdesk.Scheduler.CastleWindsor.Installer());
            var scheduler = container.Resolve<IDBSchedulerService>();

            // Planned before the start, as the SLA rescheduler does: the store keeps them.
            var due = DateTime.UtcNow.AddSeconds(2);
            // All three jobs share a due time two seconds ahead, so only the priorities of their
            // key types can produce the order asserted below.
            scheduler.ScheduleSimpleJob<RecordingJob>(new MetricOverRunJobKey("trigger_overrun"), due, new Dictionary<string, object> { ["Name"] = "overrun" });
            scheduler.ScheduleSimpleJob<RecordingJob>(new FreeWorkDayStartedJobKey("freeWorkDayTrigger_start1"), due, new Dictionary<string, object> { ["Name"] = "dayoff" });
            scheduler.ScheduleSimpleJob<RecordingJob>(new FreeWorkDayEndedJobKey("freeWorkDayTrigger_end1"), due, new Dictionary<string, object> { ["Name"] = "removed" });
            // Removed by its trigger name before Start, so the "removed" entry must never appear
            // in the queue.
            scheduler.UnscheduleJob("freeWorkDayTrigger_end1");
            scheduler.Start();
            try
            {
                // Each wait allows 20 seconds because jobs fire on the scheduler's own threads
                // some time after the due time.
                Assert.True(RecordingJob.Runs.TryTake(out var first, 20000));
                Assert.True(RecordingJob.Runs.TryTake(out var second, 20000));
                // The day-off job (priority 100) comes before the overrun job (priority 0), and
                // both fire times are UTC.
                Assert.Equal(new[] { "dayoff@Utc", "overrun@Utc" }, new[] { first, second });
                // Three more seconds with nothing queued show that the unscheduled job did not
                // fire.
                Assert.False(RecordingJob.Runs.TryTake(out _, 3000));
            }
            finally
            {
                // Stop returns tasks; waiting on all of them ends the scheduler's work before the
                // test returns, even when an assertion failed.
                System.Threading.Tasks.Task.WaitAll(scheduler.Stop().ToArray());
            }
        }
    }
}
