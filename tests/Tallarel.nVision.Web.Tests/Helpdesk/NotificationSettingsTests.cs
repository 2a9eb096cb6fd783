/*
 * Runs the notification settings service, as FullAppInstaller wires it, against a real PostgreSQL
 * database in a schema named once per process. The test class's constructor creates that schema
 * and its single table with raw SQL, installs the application, and registers
 * IgnoreNotificationsContext for the settings context with a scoped lifestyle. Dispose drops the
 * schema. The test writes settings in one container scope and saves them, then reads them back in
 * a new scope. The second service therefore works from a new context instance rather than from the
 * first scope's one.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Npgsql;
using Tallarel.Core.DataContext;
using Tallarel.Core.DataContext.Configuration;
using Tallarel.HelpDesk.App;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.DomainModel.NotificationSettings;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Helpdesk
{
    /// <summary>
    /// The ignore-notification table reduced to its own schema on PostgreSQL.
    /// </summary>
    [DbConfigurationType(typeof(RdbmsConfiguration))]
    public class IgnoreNotificationsContext : BaseDataContext, IIgnoreNotificationSettingsContext
    {
        /// <summary>
        /// Eight hex characters of a new Guid, fixed for the process because the field is static.
        /// Every context and test in a run therefore share one schema, and a second run on the same
        /// database uses another.
        /// </summary>
        public static readonly string Schema = "hd_notifysettings_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Uses the TALLAREL_TEST_DB environment variable as the Npgsql connection string, or a
        /// local default when it is unset.
        /// </summary>
        public IgnoreNotificationsContext() : base(new NpgsqlConnection(
            Environment.GetEnvironmentVariable("TALLAREL_TEST_DB") ?? "Host=localhost;Port=5432;Username=tallarel;Password=tallarel;Database=nvision_test"), true)
        {
        }

        public DbSet<IgnoreNotificationSetting> IgnoreNotificationSettings { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Maps every table of this context into the per-run schema, which is where the
            // constructor below creates it.
            modelBuilder.HasDefaultSchema(Schema);
        }
    }

    /// <summary>
    /// Notification settings as FullAppInstaller registers them: a group switched off stops the
    /// e-mails of its types, and the settings list every group once.
    /// </summary>
    public class NotificationSettingsTests : IDisposable
    {
        private readonly WindsorContainer _container = new WindsorContainer();

        public NotificationSettingsTests()
        {
            using (var context = new IgnoreNotificationsContext())
            {
                // The table is made by hand, not by migrations. Its name and its Id (uuid) and
                // TypeGroup (int4) columns must match what Entity Framework maps for
                // IgnoreNotificationSetting, or reads and writes fail.
                context.Database.ExecuteSqlCommand($@"create schema ""{IgnoreNotificationsContext.Schema}"";
                    create table ""{IgnoreNotificationsContext.Schema}"".""IgnoreNotificationSettings"" (""Id"" uuid primary key, ""TypeGroup"" int4 not null);");
            }
            _container.Install(new FullAppInstaller());
            // Comes after Install, which has already registered the application's components.
            _container.Register(Component.For<IIgnoreNotificationSettingsContext>().ImplementedBy<IgnoreNotificationsContext>().LifestyleScoped());
        }

        public void Dispose()
        {
            // The container is disposed first, so the components it still holds are released
            // before the schema is dropped.
            _container.Dispose();
            using (var context = new IgnoreNotificationsContext())
            {
                // Cascade also drops the table inside the schema.
                context.Database.ExecuteSqlCommand($"drop schema \"{IgnoreNotificationsContext.Schema}\" cascade");
            }
        }

        [Fact]
        public void SwitchedOffGroup_StopsItsTypes_AndIsListedInactive()
        {
            using (_container.BeginScope())
            {
                var service = _container.Resolve<INotificationSettingsService>();
                // Wait blocks on the task. The changes reach the database only through the
                // SaveChanges that follows, on the context the scope resolves. Within one scope,
                // the scoped lifestyle returns the same context instance each time.
                service.SetNotificationSettings(new Dictionary<NotificationTypeGroup, bool>
                {
                    { NotificationTypeGroup.WatcherListChanged, false },
                    { NotificationTypeGroup.AssigneeChanged, true }
                }).Wait();
                ((DbContext)_container.Resolve<IIgnoreNotificationSettingsContext>()).SaveChanges();
            }

            // A new scope gets a new context, so the values must come from the database.
            using (_container.BeginScope())
            {
                var service = _container.Resolve<INotificationSettingsService>();

                // The assertion expects WatcherRemoved_OldWatcher to fall under the switched-off
                // WatcherListChanged group.
                Assert.False(service.CanSendThisNotification(NotificationType.WatcherRemoved_OldWatcher));
                Assert.True(service.CanSendThisNotification(NotificationType.TicketAssigneeChanged_NewAssignee));
                // A type in no group is always sent.
                Assert.True(service.CanSendThisNotification(NotificationType.MetricOverRun));

                var settings = service.GetNotificationSettings().Result;
                // Both sides are sorted, so the service's own order does not matter. Each enum
                // name must appear exactly once, including groups never written to the table.
                Assert.Equal(Enum.GetNames(typeof(NotificationTypeGroup)).OrderBy(n => n), settings.Select(s => s.TypeGroup.ToString()).OrderBy(n => n));
                // Single also demands that no other group is inactive, so groups without a stored
                // row must count as active.
                Assert.Equal(NotificationTypeGroup.WatcherListChanged, settings.Single(s => !s.IsActive).TypeGroup);
            }
        }
    }
}
