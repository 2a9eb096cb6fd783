/*
 * Creates a PostgreSQL database of its own for each fixture instance, builds the Helpdesk model's
 * tables in it, adds the database objects the model alone does not create, and seeds it with
 * users, tickets, private messages and room messages. Tests reach the seeded entities through the
 * Tickets, Chat and Room properties. Run wires a fresh Windsor container and context for each job:
 * instances supplied by the caller first, then fallbacks, then the Helpdesk installers and
 * application services. The class also serves as its own license and module configuration. Dispose
 * drops the database after clearing pooled connections.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Reflection;
using Castle.DynamicProxy;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.App;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Model.Courier.Settings.License;
using Tallarel.Core.Domain.Model.Utils;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Settings;
using Tallarel.Helpdesk.Chat;
using Tallarel.Helpdesk.CustomFiltering;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DevicesAndDepartments.Devices;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.PrivateMessages;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.Url;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.App.Service.Users;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Interface.Users;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// A database of its own with the Helpdesk context's tables (created from the model), the text
    /// normalization function the search calls and a few users, tickets and chat messages; and a
    /// container with the Helpdesk installers over it, as the service joins them.
    /// </summary>
    public class HelpdeskDatabase : INVisionLicenseService, IActiveModulesConfig, ICoreModuleConfig, IDisposable
    {
        /// <summary>
        /// The environment variable overrides the local default server. Only its host and
        /// credentials are kept, because the constructor replaces the database name.
        /// </summary>
        private readonly NpgsqlConnectionStringBuilder _builder = new NpgsqlConnectionStringBuilder(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test");

        public HelpdeskDatabase()
        {
            // Keeps the original connection string, since the new database has to be created from
            // a connection to a database that already exists.
            var server = _builder.ConnectionString;
            // A random suffix gives each fixture instance a separate database, e.g.
            // nvision_test_hd_ followed by eight hex digits.
            _builder.Database = "nvision_test_hd_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Execute(server, $"CREATE DATABASE \"{_builder.Database}\"");
            // This runs in the new database, because extensions belong to a single database.
            Execute(_builder.ConnectionString, "CREATE EXTENSION IF NOT EXISTS \"uuid-ossp\"");
            using (var context = Open())
            {
                // Automatic migrations that are allowed to lose data create the tables directly
                // from Context's model, aimed at the new database.
                var configuration = new DbMigrationsConfiguration
                {
                    ContextType = typeof(Context), AutomaticMigrationsEnabled = true, AutomaticMigrationDataLossAllowed = true,
                    MigrationsAssembly = typeof(Context).Assembly, MigrationsNamespace = typeof(Context).Namespace,
                    TargetDatabase = new DbConnectionInfo(_builder.ConnectionString, "Npgsql")
                };
                // The migrator is built through a non-public constructor, so it takes the already
                // open context and is told the database exists. It was just created, and only the
                // tables are missing.
                var existenceState = typeof(DbContext).Assembly.GetType("System.Data.Entity.Internal.DatabaseExistenceState");
                var createMigrator = typeof(DbMigrator).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { typeof(DbMigrationsConfiguration), typeof(DbContext), existenceState, typeof(bool) }, null);
                ((DbMigrator)createMigrator.Invoke(new object[] { configuration, context, Enum.Parse(existenceState, "Exists"), true })).Update();
            }
            // As the migration that brought in the search creates it.
            Execute(_builder.ConnectionString, @"CREATE OR REPLACE FUNCTION helpdesk.""NormalizeText""(input text) RETURNS text AS
                $BODY$ BEGIN RETURN lower(regexp_replace(translate(input, 'ąćęłńóśżźĄĆĘŁŃÓŚŻŹ'::text, 'acelnoszzACELNOSZZ'::text), '<.*?>'::text, ''::text, 'g'::text)); END; $BODY$
                LANGUAGE plpgsql IMMUTABLE");
            // The collation text sorts take without a request culture, as the initial script creates it.
            Execute(_builder.ConnectionString, @"CREATE COLLATION IF NOT EXISTS helpdesk.""En"" (LOCALE = 'English_United States')");

            // Everything below is saved with a single SaveChanges. The users are not added on
            // their own; they are reached through the tickets, messages and rooms that refer to
            // them.
            using (var context = Open())
            {
                // The admin has an e-mail address and the end user has none.
                var admin = new User { Id = 1, UserName = "admin", Email = "admin@example.com", UserRoleHd = UserRoleHd.Admin, Activated = true, Enabled = true };
                var endUser = new User { Id = 2, UserName = "end", UserRoleHd = UserRoleHd.EndUser, Activated = true, Enabled = true };
                var category = new Category("Hardware");
                var priority = new Priority();
                // Both tickets share one category and one priority. The first title has diacritics
                // and the first description has markup; the second title uses the plain spelling.
                // NormalizeText turns both place names into "lodz" and the description into "paper
                // jam".
                var printer = new Ticket(admin, admin, "Printer in Łódź", "<p>Paper <b>jam</b></p>", category, priority);
                var network = new Ticket(endUser, endUser, "Network down in Lodz", "Gateway gw-main unreachable", category, priority);
                context.Tickets.Add(printer);
                context.Tickets.Add(network);

                // The three chat users have no Helpdesk role set.
                var anna = new User { Id = 3, UserName = "anna", Email = "anna@example.com", Activated = true, Enabled = true };
                var bob = new User { Id = 4, UserName = "bob", Email = "bob@example.com", Activated = true, Enabled = true };
                var carol = new User { Id = 5, UserName = "carol", Email = "carol@example.com", Activated = true, Enabled = true };
                // Only the two messages from bob carry a file. Anna's messages go to bob and to
                // carol.
                context.PrivateMessages.Add(new ConversationMessage(anna, bob, "Report attached", null));
                context.PrivateMessages.Add(new ConversationMessage(bob, anna, "Meeting tomorrow", new List<File> { NewFile("Quarterly report.pdf") }));
                context.PrivateMessages.Add(new ConversationMessage(bob, anna, "see file", new List<File> { NewFile("invoice-2024.pdf") }));
                context.PrivateMessages.Add(new ConversationMessage(anna, carol, "Report for Carol", null));
                // Ops has members anna and bob and holds two messages. Other has only anna as a
                // member and holds one message.
                Room = new Room(anna, "Ops", new List<User> { anna, bob });
                var other = new Room(anna, "Other", new List<User> { anna });
                context.RoomEvents.Add(new MessageEvent(Room, anna, "Server restart at noon", null));
                context.RoomEvents.Add(new MessageEvent(Room, bob, "Server is fine", null));
                context.RoomEvents.Add(new MessageEvent(other, anna, "Server restart done", null));
                context.SaveChanges();
                // Set after SaveChanges, so these are the saved entities.
                Tickets = (admin, endUser, printer, network);
                Chat = (anna, bob, carol);
            }
        }

        public (User Admin, User EndUser, Ticket Printer, Ticket Network) Tickets { get; }

        public (User Anna, User Bob, User Carol) Chat { get; }

        public Room Room { get; }

        /// <summary>
        /// File has no public constructor here. Each file gets the given name, one byte of content
        /// and a PDF content type.
        /// </summary>
        private static File NewFile(string name) => (File)Activator.CreateInstance(typeof(File), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { name, new byte[] { 1 }, "application/pdf" }, null);

        /// <summary>
        /// The fixed answers below let the installers run without real settings: Helpdesk is the
        /// active module, chat is on, a local front-end address is set, and paths, the REST
        /// endpoint and the language are null or default.
        /// </summary>
        public LicenseModel Get() => new LicenseModel();
        public NVisionActiveModules? NVisionActiveModules => Tallarel.Core.Domain.Model.Utils.Settings.NVisionActiveModules.Helpdesk;
        public bool ChatIsEnabled => true;
        public bool ConnectProMode => true;
        public string EmailTemplatesPath => null;
        public string TranslationsDirectoryPath => null;
        public string TranslationFileName => null;
        public Uri FrontEnd_Endpoint => new Uri("http://localhost:8080");
        public Uri RestApi_Endpoint => null;
        public nVisionWebLanguage Language => default;

        /// <summary>
        /// Runs a job in one container scope over a fresh context, the way the service resolves
        /// it, and saves what it changed (also where the job saves through its unit of work).
        /// Instances are registered under their interfaces, types (such as handlers) as components.
        /// </summary>
        public TResult Run<TService, TResult>(User currentUser, Func<TService, TResult> job, params object[] instances)
        {
            // Both the container and the context are disposed when the job returns, so anything
            // the job returns must not depend on them afterwards.
            using (var container = new WindsorContainer())
            using (var context = Open())
            {
                // As ContainerFactory sets up each container.
                container.Kernel.Resolver.AddSubResolver(new Castle.MicroKernel.Resolvers.SpecializedResolvers.CollectionResolver(container.Kernel, false));
                // The one context is registered under every Helpdesk context interface, so all
                // services in the job share its change tracking. The origin makes currentUser the
                // acting user.
                container.Register(
                    Component.For<IWindsorContainer>().Instance(container),
                    Component.For<ITicketContext, IChatContext, ICustomFilteringContext, INotificationContext, ILocalUserContext>().Forward<Tallarel.Helpdesk.Automations.IAutomationContext>().Instance(context),
                    Component.For<IOriginContext>().Instance(new OriginContext { Origin = new Origin(OriginType.User) { User = currentUser } }),
                    Component.For<INVisionLicenseService, IActiveModulesConfig, ICoreModuleConfig>().Instance(this),
                    Component.For<ILocalUserRepository>().ImplementedBy<LocalUserRepository>().LifestyleScoped(),
                    Component.For<UrlGenerator>().LifestyleScoped());
                // A Type is registered as a scoped component so that it can be resolved with its
                // dependencies. Any other object is registered as-is under every interface it
                // implements, e.g. Mails<T> under IHDEmailGenerator<T>.
                foreach (var instance in instances)
                {
                    if (instance is Type handler)
                        container.Register(Component.For(handler).LifestyleScoped());
                    else
                        container.Register(Component.For(instance.GetType().GetInterfaces()).Instance(instance));
                }
                // When the caller gives no unit of work, this fake's SaveChanges saves the shared
                // context.
                if (!container.Kernel.HasComponent(typeof(Tallarel.Core.Domain.IUnitOfWork)))
                    container.Register(Component.For<Tallarel.Core.Domain.IUnitOfWork>().Instance(HandlerTests.Fake.Of<Tallarel.Core.Domain.IUnitOfWork>(("SaveChanges", i => context.SaveChanges()))));
                // Each of these gets a proxy that throws if one of its methods is called, but only
                // when the caller supplied nothing for it, such as a fake event bus.
                foreach (var unused in new[] { typeof(IEventBus), typeof(IUserRemoteModule), typeof(IDeviceRepository), typeof(ITicketVisibilityLimitationFilterBuilder), typeof(Tallarel.Helpdesk.Files.IFileRepository) })
                    if (!container.Kernel.HasComponent(unused))
                        container.Register(Component.For(unused).Instance(new ProxyGenerator().CreateInterfaceProxyWithoutTarget(unused, new Unused())));
                // The installers run after the registrations above. Windsor makes the first
                // component registered for a service its default, so instances supplied earlier
                // win over what the installers register.
                container.Install(new Tallarel.Helpdesk.Search.CastleWindsor.Installer(),
                    new Tallarel.Helpdesk.Tickets.CastleWindsor.Installer(),
                    new Tallarel.Helpdesk.Chat.CastleWindsor.Installer(true),
                    new Tallarel.Helpdesk.Users.CastleWindsor.Installer(),
                    new Tallarel.Helpdesk.Notifications.CastleWindsor.Installer(),
                    new Tallarel.Helpdesk.CustomFiltering.CastleWindsor.BaseInstaller(),
                    new Tallarel.Helpdesk.GeneralNotifications.CastleWindsor.Installer(),
                    new Tallarel.Helpdesk.Automations.CastleWindsor.AutomationDomainInstaller());
                // The application services, as ContainerFactory registers them.
                container.Register(Classes.FromAssembly(typeof(Tallarel.Helpdesk.Application.Chat.MessageApplicationService).Assembly)
                    .InNamespace("Tallarel.Helpdesk.Application", true).WithService.DefaultInterfaces().LifestyleScoped());
                // Scoped components are only alive inside this scope. The context is saved after
                // the job, so changes a job makes without its own save still reach the database.
                using (container.BeginScope())
                {
                    var result = job(container.Resolve<TService>());
                    context.SaveChanges();
                    return result;
                }
            }
        }

        /// <summary>A collaborator the jobs here do not call.</summary>
        private class Unused : IInterceptor
        {
            /// <summary>
            /// The exception message is the name of the method that was called.
            /// </summary>
            public void Intercept(IInvocation invocation) => throw new NotSupportedException(invocation.Method.Name);
        }

        /// <summary>
        /// Each call opens a new context that the caller must dispose; none is shared with Run.
        /// </summary>
        public RdbmsDataContext Open() => new Context(new NpgsqlConnection(_builder.ConnectionString));

        public void Dispose()
        {
            // PostgreSQL refuses to drop a database while connections to it are open, and pooled
            // connections would still be open.
            NpgsqlConnection.ClearAllPools();
            // Connects to the postgres database because the database being dropped cannot be the
            // current one.
            Execute(new NpgsqlConnectionStringBuilder(_builder.ConnectionString) { Database = "postgres" }.ConnectionString, $"DROP DATABASE IF EXISTS \"{_builder.Database}\"");
        }

        private static void Execute(string connectionString, string sql)
        {
            // Pooling is turned off so the connection really closes when disposed and does not
            // hold the database open.
            using (var connection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(connectionString) { Pooling = false }.ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The Helpdesk context, declared here so the database is created from its model.</summary>
        private class Context : RdbmsDataContext
        {
            /// <summary>
            /// Opens the Helpdesk context over the given connection.
            /// </summary>
            public Context(DbConnection connection) : base(connection)
            {
            }
        }
    }
}
