/*
 * Starts the event-bus handlers host over a PostgreSQL schema of its own and checks what one
 * file-transfer domain event leads to. The constructor creates the schema and its two event
 * tables, wires a Windsor container whose outside collaborators are fakes, then resolves and
 * starts the host. The test writes the event through the real file-stream service and bus, and
 * only then tells the host to start processing. The fakes put whatever the handlers push or store
 * into one blocking collection, and the test waits on that collection. Dispose stops the host
 * before it drops the schema, so no handler is still reading those tables when they go.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.DataContext;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Core.Infra.EventBus;
using Tallarel.Core.Infra.EventBus.Configuration;
using Tallarel.Helpdesk.Chat.Messages;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.FileStreaming;
using Tallarel.Helpdesk.FileStreaming.DomainEvents;
using Tallarel.HelpDesk.Infra.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.FileStreams;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.App.Service.EventBus;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.DomainCore.Modules;
using Xunit;
using HelpdeskHandlerEventConfiguration = Tallarel.Helpdesk.DataContext.Configurations.EventBus.HandlerEventConfiguration;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// A Helpdesk domain event goes through the event bus to the Tallarel.Helpdesk.Handlers handlers as Tallarel.HelpDesk.Infra's handlers host
    /// registers them, on PostgreSQL.
    /// </summary>
    public class HandlersHostTests : IDisposable
    {
        /// <summary>
        /// Makes Entity Framework use RdbmsConfiguration for this context rather than its default
        /// provider settings.
        /// </summary>
        [DbConfigurationType(typeof(RdbmsConfiguration))]
        public class EventsContext : BaseDataContext, IEventsPersistenceContext<HandlerEvent, HandlerGroup>
        {
            /// <summary>
            /// Static, so every instance of this class uses the same schema. The constructor
            /// creates it with a plain "create schema", which fails if the schema already exists,
            /// so each test's Dispose has to drop it before the next test starts.
            /// </summary>
            public static readonly string Schema = "helpdesk_handlers_" + Guid.NewGuid().ToString("N").Substring(0, 8);

            public EventsContext() : base(new NpgsqlConnection(Core.EventsContext.ConnectionString), true)
            {
            }

            public DbSet<BusEvent> BusEvents { get; set; }

            public DbSet<HandlerEvent> HandlerEvents { get; set; }

            /// <summary>
            /// Maps both entity sets into the schema of this run instead of the configurations'
            /// default schema.
            /// </summary>
            protected override void OnModelCreating(DbModelBuilder modelBuilder)
            {
                modelBuilder.HasDefaultSchema(Schema);
                modelBuilder.Configurations.Add(new EventConfiguration());
                modelBuilder.Configurations.Add(new HelpdeskHandlerEventConfiguration());
            }
        }

        private readonly HandlersTaskHost<HandlerEvent, HandlerGroup> _host;
        /// <summary>
        /// Handlers running on the host's threads add to this collection, and Take reads from it on
        /// the test thread.
        /// </summary>
        private readonly BlockingCollection<object> _effects = new BlockingCollection<object>();
        /// <summary>
        /// The IUserService fake hands back _sender for id 1 and _receiver for every other id.
        /// </summary>
        private readonly User _sender = new User { Id = 1 }, _receiver = new User { Id = 2 };

        public HandlersHostTests()
        {
            using (var context = new EventsContext())
            {
                // The column names and types must match the EventConfiguration and
                // HelpdeskHandlerEventConfiguration mappings. The search_path makes the
                // unqualified table names land in the new schema. Deleting a bus event also
                // deletes its handler rows.
                context.Database.ExecuteSqlCommand($@"
                    create schema ""{EventsContext.Schema}"";
                    set search_path to ""{EventsContext.Schema}"";
                    create table ""BusEvents"" (""Id"" serial primary key, ""CreationDate"" timestamp not null,
                        ""DomainEventPayload"" text, ""DomainEventType"" text, ""Exception"" text, ""Handled"" bool not null,
                        ""HandleTimestamp"" timestamp not null, ""SerializationDuration"" interval not null);
                    create table ""HandlerEvents"" (""Id"" serial primary key, ""EventId"" int4 not null references ""BusEvents"" on delete cascade,
                        ""Handled"" bool not null, ""HandlerType"" text, ""Group"" int4 not null, ""DomainEventPayload"" text,
                        ""DomainEventType"" text, ""CreationDate"" timestamp not null, ""StartTimestamp"" timestamp not null,
                        ""HandleTimestamp"" timestamp not null, ""DeserializationDuration"" interval not null,
                        ""HandlingDuration"" interval not null, ""Exception"" text);");
            }

            var container = new WindsorContainer();
            // The persistence and origin contexts are scoped, so each scope the host opens gets
            // its own instances. The SignalR and private-message fakes record their first argument
            // in _effects, and the message repository's Get returns an empty list.
            container.Register(
                Component.For<IWindsorContainer>().Instance(container),
                Component.For<IBootstrapper<HandlerEvent, HandlerGroup>>().ImplementedBy<HandlersHostBootstrapper>(),
                Component.For<IEventsPersistenceContext<HandlerEvent, HandlerGroup>>().ImplementedBy<EventsContext>().LifestyleScoped(),
                Component.For<IOriginCoreContext>().ImplementedBy<HelpDesk.Domain.OriginContext>().LifestyleScoped(),
                Component.For<IEventBusConfig>().Instance(new WaitConfig()),
                Component.For<Tallarel.nVision.Web.DomainCore.Logging.ILoggerFactory>().ImplementedBy<NLogLoggerFactory>(),
                Component.For<IDomainEventSerializer>().ImplementedBy<DomainEventSerializer>(),
                Component.For<IModuleInfo>().Instance(new ModuleInfo("Helpdesk", "HD", "HelpdeskTest")),
                Component.For<ISignalRContext>().Instance(HandlerTests.Fake.Of<ISignalRContext>(("TrigerEvent", i => { _effects.Add(i.Arguments[0]); return null; }))),
                Component.For<IPrivateMessageRepository>().Instance(HandlerTests.Fake.Of<IPrivateMessageRepository>(
                    ("Get", i => Enumerable.Empty<PrivateMessage>().AsQueryable().OrderBy(m => m.Id)),
                    ("Add", i => { _effects.Add(i.Arguments[0]); return null; }))),
                Component.For<IUserService>().Instance(HandlerTests.Fake.Of<IUserService>(("Get", i => (int)i.Arguments[0] == 1 ? _sender : _receiver))),
                Component.For<IUnitOfWork>().Instance(HandlerTests.Fake.Of<IUnitOfWork>()),
                Component.For<HandlersTaskHost<HandlerEvent, HandlerGroup>>().LifestyleSingleton());
            // The host is a singleton, so this is the same instance every other resolution in the
            // container gets.
            _host = container.Resolve<HandlersTaskHost<HandlerEvent, HandlerGroup>>();
            _host.Start();
        }

        public void Dispose()
        {
            // Null tasks are filtered out before waiting, and the wait gives up after ten seconds
            // instead of hanging the run.
            Task.WaitAll(_host.Stop().Where(t => t != null).ToArray(), TimeSpan.FromSeconds(10));
            using (var context = new EventsContext())
            {
                context.Database.ExecuteSqlCommand($"drop schema \"{EventsContext.Schema}\" cascade");
            }
        }

        [Fact]
        public void StartedFileTransfer_IsPushedToTheReceiver_AndRecordedAsAChatMessage()
        {
            var channels = new FileStreamChannels();
            var origin = new HelpDesk.Domain.OriginContext { Origin = new Origin(OriginType.User) { User = _sender } };
            using (var context = new EventsContext())
            {
                // The bus writes the event through this same context, so the SaveChanges below is
                // what puts it in BusEvents.
                var service = new FileStreamService(channels, null, new EventBusImpl(context, new DomainEventSerializer()), origin);
                service.BeginTransfer("report.txt", 3, _sender, _receiver);
                context.SaveChanges();
            }

            // Processing starts only after the event is saved, so the host finds it on its first
            // read.
            _host.StartEventProcessing();

            // The two effects come from different handlers and can arrive in any order, so they
            // are told apart by type rather than by position.
            var effects = new[] { Take(), Take() };
            var pushed = effects.OfType<FileStreamUpdatedEvent>().Single();
            var message = effects.OfType<FileTransferMessage>().Single();
            // The transfer's id is the only key in the channels, and the pushed update has to
            // reach the receiver (id 2).
            Assert.Equal((channels.Keys.Single(), _receiver.Id), (pushed.FileStreamId, pushed.ReceiverId));
            Assert.Equal((channels.Keys.Single(), "report.txt"), (message.FileStreamId, message.FileName));
        }

        private object Take()
        {
            // Fails the test if nothing arrives within thirty seconds, instead of blocking
            // forever.
            Assert.True(_effects.TryTake(out var effect, TimeSpan.FromSeconds(30)));
            return effect;
        }

        /// <summary>
        /// Supplies the WaitTimeout value of 500 that the bus is configured with here.
        /// </summary>
        private class WaitConfig : IEventBusConfig
        {
            public int WaitTimeout => 500;
        }
    }
}
