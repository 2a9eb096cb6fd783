/*
 * Checks the Helpdesk migrations on fresh PostgreSQL databases, always after the Interoperability
 * migrations, which run on a separate throwaway container. It covers seeding through a registered
 * data initializer, CreateInitialDatabaseSchema followed by ApplyPendingMigrations, and the
 * CustomFieldDataInitializer moving legacy JSON custom fields into rows. It also covers
 * culture-dependent sorting and optimistic concurrency on forms. HelpdeskSchema prepares the
 * initial-then-apply database for the later tests, and Open creates contexts carrying a
 * CultureContext. The custom field tests instead write rows through a HelpdeskDatabase and then
 * run the initializer in a second context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.IO;
using System.Linq;
using Castle.MicroKernel.Registration;
using Tallarel.Core.App.Service.Utils.Translation;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model;
using Tallarel.Helpdesk.DataContext;
using Tallarel.Helpdesk.DataContext.DataInitializer;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFieldForms;
using Tallarel.Helpdesk.DomainModel.CustomFields;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.CultureContext;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Core.Domain.Model.Utils;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Migrations
{
    public class HelpdeskMigrationTests
    {
        [Fact]
        public void MigrationsBuildTheSchemaOnAnEmptyDatabaseAndTheInitializerSeedsIt()
        {
            // SeedInitialData is on, so the HelpdeskDbInitializer registered below seeds during
            // the apply. The assertions expect five priorities, with "Normal" as the default, and
            // exactly one category, which is the default.
            using (var db = new MigrationDb("helpdesk") { SeedInitialData = true })
            {
                // The Interoperability schema comes first; its service gets a container of its
                // own, and only the Helpdesk service uses db.Container.
                new Tallarel.Interoperability.DataContext.MigrationService(MigrationDb.Logs, new Castle.Windsor.WindsorContainer(), db).ApplyPendingMigrations();
                // Each scope of the container gets its own RdbmsDataContext, built with no culture
                // context and a System connection origin.
                db.Container.Register(
                    Component.For<IRdbmsConfig>().Instance(db),
                    Component.For<ILoggerFactory>().Instance(MigrationDb.Logs),
                    Component.For<RdbmsDataContext>().UsingFactoryMethod(() => new RdbmsDataContext(null, db, ConnectionOriginType.System)).LifestyleScoped());
                db.Container.RegisterDataInitializer<HelpdeskDbInitializer>();
                var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);

                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
                using (var context = new RdbmsDataContext(null, db, ConnectionOriginType.System))
                {
                    Assert.Equal("Normal", context.Priorities.Single(p => p.Default).Name);
                    Assert.Equal(5, context.Priorities.Count());
                    Assert.True(context.Categories.Single().Default);
                }
            }
        }

        [Fact]
        public void TheInitialSchemaOfTheFirstMigrationCommandLeavesNothingPending()
        {
            using (var db = new MigrationDb("helpdesk"))
            {
                new Tallarel.Interoperability.DataContext.MigrationService(MigrationDb.Logs, new Castle.Windsor.WindsorContainer(), db).ApplyPendingMigrations();
                var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);

                // The initial schema followed by the migrations must leave nothing pending; a
                // migration that the initial schema already covers or contradicts would surface
                // here.
                migrations.CreateInitialDatabaseSchema();
                migrations.ApplyPendingMigrations();

                Assert.Equal(0, migrations.PendingMigrationsCount());
            }
        }

        [Fact]
        public void TheCustomFieldInitializerMovesTheOlderFormFieldsAndTicketValuesIntoCustomFields()
        {
            // The Helpdesk tables as the model maps them: the form query's Include of the creator
            // reads UserRoleNv, which the Web API's migrations add to the Interoperability users.
            using (var db = new Helpdesk.HelpdeskDatabase())
            {
                Guid ticketId;
                using (var context = db.Open())
                {
                    // The legacy form JSON defines three fields: a required text field, a select
                    // field whose default is index 0, and a date field.
                    var form = CustomFieldForm.Create("Hardware", false, null, DateTime.UtcNow);
                    form.LegacyCustomFields = @"[{""type"":""text"",""name"":""Room"",""order"":1,""required"":true},
                        {""type"":""select"",""name"":""Floor"",""order"":2,""values"":[""1st"",""2nd""],""defaultValue"":[0]},
                        {""type"":""date"",""name"":""Since"",""order"":3,""defaultValue"":""today""}]";
                    // The ticket's legacy values cover the form's three fields plus a "Phone"
                    // field that the form does not define.
                    var ticket = new Ticket(null, null, "Printer", "Paper jam", new Category("Printers", customFieldForm: form), new Priority(null, "Normal"))
                    {
                        LegacyCustomFields = @"[{""type"":""text"",""name"":""Room"",""value"":""B12""},{""type"":""select"",""name"":""Floor"",""value"":""2nd""},
                            {""type"":""date"",""name"":""Since"",""value"":""2024-03-01T00:00:00""},{""type"":""text"",""name"":""Phone"",""value"":""<1234>""}]"
                    };
                    context.Tickets.Add(ticket);
                    context.SaveChanges();
                    ticketId = ticket.Id;
                }

                using (var context = db.Open())
                {
                    // Initialize receives a list holding the custom field migration's identifier,
                    // and the move is run in a fresh context.
                    new CustomFieldDataInitializer(context, MigrationDb.Logs, new TranslationServiceProvider(new Translations()))
                        .Initialize(new List<string> { "202504080913073_CustomField" });

                    // ToDictionary keys the values by field name, so two values for the same field
                    // name would make it throw.
                    var values = context.TicketCustomFields.Where(v => v.TicketId == ticketId).ToList().ToDictionary(v => v.CustomField.Name);
                    Assert.Equal("B12", values["Room"].TextValue);
                    // A select value is stored as its text "2nd", not as its index among the
                    // options.
                    Assert.Equal("2nd", values["Floor"].TextValue);
                    // The date string from the JSON is stored in DateTimeValue with the time of
                    // day at midnight.
                    Assert.Equal(new DateTime(2024, 3, 1), values["Since"].DateTimeValue);
                    // The form ends up with one item per legacy field: three.
                    Assert.Equal(3, context.CustomFieldForms.Single().Items.Count);
                    // A value without a matching form field becomes one internal comment. The line
                    // "Phone: <1234>" is HTML-encoded to "&lt;1234&gt;" and follows a heading line
                    // joined by "<br>".
                    var comment = context.TicketEvents.OfType<TicketCommentAddedEvent>().Single(e => e.Ticket.Id == ticketId);
                    Assert.True(comment.IsInternal);
                    Assert.Equal("Obsolete ticket custom fields:<br>Phone: &lt;1234&gt;", comment.Content);
                }
            }
        }

        [Fact]
        public void TheCustomFieldInitializerGivesALegacySelectWithAnEmptyDefaultListNoDefault()
        {
            using (var db = new Helpdesk.HelpdeskDatabase())
            {
                using (var context = db.Open())
                {
                    // Two forms carry the same select definition "Floor", each with an empty
                    // default list.
                    foreach (var name in new[] { "Hardware", "Software" })
                    {
                        var form = CustomFieldForm.Create(name, false, null, DateTime.UtcNow);
                        form.LegacyCustomFields = @"[{""type"":""select"",""name"":""Floor"",""order"":1,""values"":[""1st"",""2nd""],""defaultValue"":[]}]";
                        context.CustomFieldForms.Add(form);
                    }
                    context.SaveChanges();
                }

                using (var context = db.Open())
                {
                    new CustomFieldDataInitializer(context, MigrationDb.Logs, new TranslationServiceProvider(new Translations()))
                        .Initialize(new List<string> { "202504080913073_CustomField" });

                    // Single proves the two identical definitions became one select field. The
                    // empty default list gives a null DefaultIntValue, not index 0.
                    Assert.Null(context.CustomFields.OfType<CustomSelectField>().Single().DefaultIntValue);
                }
            }
        }

        [Fact]
        public void TextSortsTakeTheCollationOfTheRequestCultureElseTheEnglishOne()
        {
            using (var db = HelpdeskSchema())
            {
                using (var context = Open(db))
                {
                    // "Ła" starts with the Polish letter Ł, which sorts differently under Polish
                    // and English collation.
                    foreach (var name in new[] { "Ma", "Ła", "Lz" })
                        context.Priorities.Add(new Priority(null, name));
                    context.SaveChanges();
                }

                // Polish collation puts Ł after L, so "Lz" comes before "Ła". With no culture, the
                // English collation treats Ł as L with a mark, so "Ła" (a before z) comes first.
                Assert.Equal(new[] { "Lz", "Ła", "Ma" }, SortedPriorities(db, Culture.Pl));
                Assert.Equal(new[] { "Ła", "Lz", "Ma" }, SortedPriorities(db, null));
            }
        }

        [Fact]
        public void AStaleCopyOfAFormCannotOverwriteTheUpdateThatCameFirst()
        {
            using (var db = HelpdeskSchema())
            {
                using (var context = Open(db))
                {
                    context.CustomFieldForms.Add(CustomFieldForm.Create("Hardware", false, null, DateTime.UtcNow));
                    context.SaveChanges();
                }
                // Both contexts are open before either saves, and stale loads the form before
                // first renames it.
                using (var first = Open(db))
                using (var stale = Open(db))
                {
                    var staleForm = stale.CustomFieldForms.Single();
                    first.CustomFieldForms.Single().Name = "Printers";
                    first.SaveChanges();
                    staleForm.Name = "Scanners";

                    // The stale context's save finds the row changed since it read it, and throws
                    // instead of overwriting; the follow-up read still shows "Printers".
                    Assert.Throws<DbUpdateConcurrencyException>(() => stale.SaveChanges());
                }
                using (var context = Open(db))
                    Assert.Equal("Printers", context.CustomFieldForms.Single().Name);
            }
        }

        /// <summary>A database with the Interoperability and Helpdesk schemas as migration:initial and migration:apply make them.</summary>
        private static MigrationDb HelpdeskSchema()
        {
            // The caller owns the returned database and must dispose it to drop it.
            var db = new MigrationDb("helpdesk");
            new Tallarel.Interoperability.DataContext.MigrationService(MigrationDb.Logs, new Castle.Windsor.WindsorContainer(), db).ApplyPendingMigrations();
            var migrations = new MigrationService(MigrationDb.Logs, db.Container, db);
            migrations.CreateInitialDatabaseSchema();
            migrations.ApplyPendingMigrations();
            return db;
        }

        /// <summary>
        /// With the default null culture, sorting falls back to the English collation, as the
        /// sorting test shows.
        /// </summary>
        private static RdbmsDataContext Open(MigrationDb db, Culture? culture = null) =>
            new RdbmsDataContext(new CultureContext { Culture = culture }, db, ConnectionOriginType.System);

        private static string[] SortedPriorities(MigrationDb db, Culture? culture)
        {
            // OrderBy is translated to SQL, so the database's collation for the context's culture
            // decides the order.
            using (var context = Open(db, culture))
                return context.Priorities.OrderBy(p => p.Name).Select(p => p.Name).ToArray();
        }

        /// <summary>The Helpdesk translations the service ships (Tallarel.HelpDesk.App's helpdesk.json), in English.</summary>
        private class Translations : Tallarel.Core.App.ICoreModuleConfig
        {
            public string EmailTemplatesPath => null;
            /// <summary>
            /// Translations are read from helpdesk.json in the Language folder under the test run's
            /// base directory, in English; the endpoints and email templates path are unused here.
            /// </summary>
            public string TranslationsDirectoryPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
            public string TranslationFileName => "helpdesk.json";
            public Uri FrontEnd_Endpoint => null;
            public Uri RestApi_Endpoint => null;
            public nVisionWebLanguage Language => nVisionWebLanguage.En;
        }
    }
}
