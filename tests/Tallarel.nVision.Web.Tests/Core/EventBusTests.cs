/*
 * Runs the event bus against PostgreSQL. Domain events are stored through a test bus in a context
 * mapped to a schema created per test. A HandlersTaskHost, resolved from a Windsor container with
 * the test bootstrapper, reads them back and calls the handlers registered for each group.
 * Handlers report what they received through static blocking collections, which the tests wait on
 * with timeouts before checking the stored handler rows.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.App.Service.EventBus;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.DataContext;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.Core.Infra.EventBus.Registration;
using Tallarel.nVision.Web.DomainCore.Modules;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Core
{
    public enum TestGroup
    {
        Default,
        Mail
    }

    public class TestHandlerEvent : HandlerEvent<TestGroup>
    {
    }

    public class TicketClosed : IDomainEvent
    {
        public TicketClosed(int ticketId) => TicketId = ticketId;

        public int TicketId { get; private set; }
    }

    public class RecordClosedTickets : IHandle<TicketClosed>
    {
        /// <summary>
        /// Static so the test can wait on it although the container creates the handler instances;
        /// TryTake with a timeout blocks until a ticket id arrives.
        /// </summary>
        public static readonly BlockingCollection<int> Handled = new BlockingCollection<int>();

        public void Handle(TicketClosed domainEvent) => Handled.Add(domainEvent.TicketId);
    }

    public class FailOnClosedTickets : IHandle<TicketClosed>
    {
        /// <summary>
        /// Always throws, so the Mail group's handler row for a TicketClosed is expected to record
        /// this message as its exception.
        /// </summary>
        public void Handle(TicketClosed domainEvent) => throw new InvalidOperationException("mail server down");
    }

    public class TicketReopened : IDomainEvent
    {
        public TicketReopened(int ticketId) => TicketId = ticketId;

        public int TicketId { get; private set; }
    }

    public class TicketMerged : IDomainEvent
    {
        public TicketMerged(int ticketId) => TicketId = ticketId;

        public int TicketId { get; private set; }
    }

    public class RecordReopenedAndMergedTickets : IHandle<TicketReopened>, IHandle<TicketMerged>
    {
        /// <summary>
        /// Receives ids of both event types in one collection, in the order the handler is called.
        /// </summary>
        public static readonly BlockingCollection<int> Handled = new BlockingCollection<int>();

        public void Handle(TicketReopened domainEvent) => Handled.Add(domainEvent.TicketId);

        public void Handle(TicketMerged domainEvent) => Handled.Add(domainEvent.TicketId);
    }

    /// <summary>
    /// A module context reduced to the event-bus tables, on PostgreSQL in a schema of its own.
    /// </summary>
    [DbConfigurationType(typeof(RdbmsConfiguration))]
    public class EventsContext : BaseDataContext, IEventsPersistenceContext<TestHandlerEvent, TestGroup>
    {
        /// <summary>
        /// Random suffix, fixed for the whole test process; every test creates and drops this same
        /// schema.
        /// </summary>
        public static readonly string Schema = "core_eventbus_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Taken from the TALLAREL_TEST_DB environment variable, or a local default when it is
        /// unset.
        /// </summary>
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test";

        public EventsContext() : base(new NpgsqlConnection(ConnectionString), true)
        {
        }

        public DbSet<BusEvent> BusEvents { get; set; }

        public DbSet<TestHandlerEvent> HandlerEvents { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Maps every table to the test schema; the columns created by the SQL in EventBusTests
            // must match these two configurations.
            modelBuilder.HasDefaultSchema(Schema);
            modelBuilder.Configurations.Add(new EventConfiguration());
            modelBuilder.Configurations.Add(new TestHandlerEventConfiguration());
        }

        private class TestHandlerEventConfiguration : HandlerEventConfiguration<TestHandlerEvent, TestGroup>
        {
        }
    }

    public class TestEventBus : EventBusBase<TestHandlerEvent, TestGroup>
    {
        public TestEventBus(IEventsPersistenceContext<TestHandlerEvent, TestGroup> context)
            : base(context, new DomainEventSerializer())
        {
        }

        /// <summary>
        /// Exposes the protected trigger for one event; the tests call SaveChanges on the same
        /// context afterwards to store it.
        /// </summary>
        public void Trigger<TDomainEvent>(TDomainEvent domainEvent) where TDomainEvent : IDomainEvent => TriggerImpl(new[] { domainEvent });
    }

    public class TestBootstrapper : IBootstrapper<TestHandlerEvent, TestGroup>
    {
        private readonly IWindsorContainer _container;

        public TestBootstrapper(IWindsorContainer container)
        {
            _container = container;
            // Each handler type is registered with a scoped lifestyle, so resolutions made inside
            // a BeginScope scope share an instance for that scope.
            foreach (var registration in HandlersRegistrations)
            {
                _container.Register(Component.For(registration.HandlerType).LifestyleScoped());
            }
        }

        /// <summary>
        /// TicketClosed has handlers in two groups, Default and Mail, and the first test expects a
        /// handled row for each; the handler of two event types sits in Default.
        /// </summary>
        public IEnumerable<HandlerRegistration<TestGroup>> HandlersRegistrations => new[]
        {
            new Registration(typeof(RecordClosedTickets), TestGroup.Default),
            new Registration(typeof(FailOnClosedTickets), TestGroup.Mail),
            new Registration(typeof(RecordReopenedAndMergedTickets), TestGroup.Default)
        };

        public IDisposable BeginScope() => _container.BeginScope();

        /// <summary>
        /// Each call returns a new context on the shared test schema.
        /// </summary>
        public IEventsPersistenceContext<TestHandlerEvent, TestGroup> CreateEventsPersistenceContext() => new EventsContext();

        /// <summary>
        /// Selects only the handler rows of the given group.
        /// </summary>
        public IQueryable<TestHandlerEvent> GetHandlerQuery(IEventsPersistenceContext<TestHandlerEvent, TestGroup> context, TestGroup group) =>
            context.HandlerEvents.Where(e => e.Group == group);

        public void LogException(Exception ex)
        {
        }

        public object ResolveHandler(Type handlerType) => _container.Resolve(handlerType);

        private class Registration : HandlerRegistration<TestGroup>
        {
            public Registration(Type handlerType, TestGroup group) : base(handlerType, group)
            {
            }
        }
    }

    public class EventBusTests : IDisposable
    {
        private readonly HandlersTaskHost<TestHandlerEvent, TestGroup> _host;

        public EventBusTests()
        {
            using (var context = new EventsContext())
            {
                // Creates the schema and both tables by hand before the host starts; a
                // HandlerEvents row references its BusEvent and is deleted with it.
                context.Database.ExecuteSqlCommand($@"
                    create schema ""{EventsContext.Schema}"";
                    set search_path to ""{EventsContext.Schema}"";
                    create table ""BusEvents"" (""Id"" serial primary key, ""CreationDate"" timestamp not null,
                        ""DomainEventPayload"" text, ""DomainEventType"" text, ""Exception"" text, ""Handled"" bool not null,
                        ""HandleTimestamp"" timestamp not null, ""SerializationDuration"" interval not null);
                    create table ""TestHandlerEvents"" (""Id"" serial primary key, ""EventId"" int4 not null references ""BusEvents"" on delete cascade,
                        ""Handled"" bool not null, ""HandlerType"" text, ""Group"" int4 not null, ""DomainEventPayload"" text,
                        ""DomainEventType"" text, ""CreationDate"" timestamp not null, ""StartTimestamp"" timestamp not null,
                        ""HandleTimestamp"" timestamp not null, ""DeserializationDuration"" interval not null,
                        ""HandlingDuration"" interval not null, ""Exception"" text);");
            }

            var container = new WindsorContainer();
            // The container registers itself so TestBootstrapper can take it as its constructor
            // argument.
            container.Register(
                Component.For<IWindsorContainer>().Instance(container),
                Component.For<IBootstrapper<TestHandlerEvent, TestGroup>>().ImplementedBy<TestBootstrapper>(),
                Component.For<IEventBusConfig>().Instance(new WaitConfig()),
                Component.For<Tallarel.nVision.Web.DomainCore.Logging.ILoggerFactory>().ImplementedBy<NLogLoggerFactory>(),
                Component.For<IDomainEventSerializer>().ImplementedBy<DomainEventSerializer>(),
                Component.For<IModuleInfo>().Instance(new ModuleInfo("Test", "TST", "CoreTest")),
                Component.For<HandlersTaskHost<TestHandlerEvent, TestGroup>>().LifestyleSingleton());
            // Singleton, so the host started here is the same one stopped in Dispose.
            _host = container.Resolve<HandlersTaskHost<TestHandlerEvent, TestGroup>>();
            _host.Start();
        }

        public void Dispose()
        {
            // Null tasks from Stop are dropped, and the wait is capped at 10 seconds before the
            // schema is dropped.
            Task.WaitAll(_host.Stop().Where(t => t != null).ToArray(), TimeSpan.FromSeconds(10));
            using (var context = new EventsContext())
            {
                // Cascade removes both tables and their rows, so the next test creates the schema
                // afresh.
                context.Database.ExecuteSqlCommand($"drop schema \"{EventsContext.Schema}\" cascade");
            }
        }

        [Fact]
        public void SavedDomainEvent_ReachesEachHandler_AndAFailingHandlerIsRecordedOnce()
        {
            using (var context = new EventsContext())
            {
                new TestEventBus(context).Trigger(new TicketClosed(42));
                context.SaveChanges();
            }

            // Called only after the event is saved, so the host finds it stored.
            _host.StartEventProcessing();

            // Waits up to 30 seconds for the Default handler to receive ticket 42.
            Assert.True(RecordClosedTickets.Handled.TryTake(out var ticketId, TimeSpan.FromSeconds(30)));
            Assert.Equal(42, ticketId);
            using (var context = new EventsContext())
            {
                var deadline = DateTime.UtcNow.AddSeconds(30);
                // The Mail handler's row may finish after the Default one, so the rows are polled
                // every 100 ms for up to 30 seconds until two are marked handled.
                while (context.HandlerEvents.Count(e => e.Handled) < 2 && DateTime.UtcNow < deadline)
                {
                    Task.Delay(100).Wait();
                }

                // The failing handler's row is still expected to count as handled, with the
                // exception stored; the bus event itself is marked handled.
                Assert.True(context.BusEvents.Single().Handled);
                var handled = context.HandlerEvents.AsNoTracking().ToList();
                Assert.Equal(2, handled.Count(e => e.Handled));
                Assert.Null(handled.Single(e => e.Group == TestGroup.Default).Exception);
                Assert.Contains("mail server down", handled.Single(e => e.Group == TestGroup.Mail).Exception);
            }
        }

        [Fact]
        public void AnUnreadablePayloadDoesNotBlockItsGroup_AndAHandlerOfTwoEventTypesHandlesEach()
        {
            using (var context = new EventsContext())
            {
                var bus = new TestEventBus(context);
                bus.Trigger(new TicketReopened(1));
                // Only the first event is in Local at this point; overwriting its payload before
                // saving stores text that cannot be read back as an event.
                context.BusEvents.Local.Single().DomainEventPayload = "not json";
                bus.Trigger(new TicketReopened(2));
                bus.Trigger(new TicketMerged(3));
                context.SaveChanges();
            }

            _host.StartEventProcessing();

            Assert.True(RecordReopenedAndMergedTickets.Handled.TryTake(out var reopened, TimeSpan.FromSeconds(30)));
            Assert.True(RecordReopenedAndMergedTickets.Handled.TryTake(out var merged, TimeSpan.FromSeconds(30)));
            // Ticket 1 never reaches the handler, yet 2 and 3, of two event types, are handled
            // after it, in that order.
            Assert.Equal(new[] { 2, 3 }, new[] { reopened, merged });
        }

        private class WaitConfig : IEventBusConfig
        {
            public int WaitTimeout => 500;
        }
    }
}
