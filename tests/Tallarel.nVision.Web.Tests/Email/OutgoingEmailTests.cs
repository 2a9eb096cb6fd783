using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Tallarel.Core.App;
using Tallarel.Core.App.Service.Utils.Email;
using Tallarel.Core.App.Service.Utils.Translation;
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Domain.Interface.Courier;
using Tallarel.Core.Domain.Interface.Courier.Modules;
using Tallarel.Core.Domain.Interface.Settings;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain.Interface.Utils.Email.Host;
using Tallarel.Core.Domain.Model.Courier.Settings;
using Tallarel.Core.Infra.EmailHost;
using Tallarel.Core.RazorTemplate;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.Helpdesk.Email.Templates.Tickets;
using Tallarel.Helpdesk.Email.Templates.Tickets.TicketCommentAdded;
using Tallarel.HelpDesk.App;
using Tallarel.HelpDesk.App.Service.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.DomainCore.Modules;
using Tallarel.nVision.Web.Tests.Courier;
using Tallarel.nVision.Web.Tests.Helpdesk;
using Xunit;

namespace Tallarel.nVision.Web.Tests.Email
{
    /// <summary>
    /// A comment notification is rendered from its template file with nVision's settings, queued
    /// by the Helpdesk's e-mail repository, and sent by the e-mail sender host over Courier to
    /// nVision (the stand-in), which writes it to its mail folder.
    /// </summary>
    public class OutgoingEmailTests : IClassFixture<NVisionPeer>
    {
        private readonly NVisionPeer _peer;

        public OutgoingEmailTests(NVisionPeer peer)
        {
            _peer = peer;
        }

        [Fact]
        public void CommentNotification_IsQueuedWithItsStamp_AndArrivesAtNVision()
        {
            var context = new MailContext();
            var container = _peer.Container;
            container.RegisterCourierModule<ISettingsRemoteModule>();
            container.Register(
                Component.For<IEmailDbContext>().Instance(context),
                Component.For<IEmailRepository>().ImplementedBy<EmailRepository>().LifestyleScoped(),
                Component.For<IUnitOfWork>().Instance(new Saves()),
                Component.For<IOriginCoreContext>().ImplementedBy<HelpDesk.Domain.OriginContext>().LifestyleScoped(),
                Component.For<INVisionSettingsService>().Instance(new Settings(container.Resolve<ISettingsRemoteModule>())),
                Component.For<IEmailSenderHostConfig>().Instance(new HostConfig()),
                Component.For<IModuleInfo>().Instance(new ModuleInfo("Helpdesk", "HD", "helpdesk")),
                Component.For<EmailSenderTaskHost>());
            var anna = new User { Id = 1, FullName = "Anna Admin", Email = "anna@example.test" };
            var watcher = new User { Id = 2, FullName = "Walter Watcher", Email = "walter@example.test" };
            var ticket = new Ticket(anna, anna, "Printer is broken", "<p>It prints nothing.</p>", null, null);
            var data = new TicketPublicCommentAddedTemplateData
            {
                Ticket = ticket,
                Watcher = watcher,
                TicketCommentAddedEvent = new TicketCommentAddedEvent(new Origin(OriginType.User) { User = anna }, ticket, "<b>Toner replaced</b>"),
                CurrentComment = new TicketCommentTemplateData { Content = "<b>Toner replaced</b>", User = anna },
                TicketUrl = new Uri("http://localhost:3590/tickets/1")
            };

            using (container.BeginScope())
            {
                var config = new HDModuleConfig();
                var settings = container.Resolve<INVisionSettingsService>();
                var generator = new CoreEmailGenerator<TicketPublicCommentAddedTemplateData>(
                    new TemplateProcessor(config, new TemplateEngine(), new TranslationServiceProvider(config)),
                    container.Resolve<IEmailRepository>(), settings,
                    new[] { new TicketPublicCommentAddedWatcherTemplate(context, new MessageIdGenerator(settings)) });
                generator.Process<TicketPublicCommentAddedWatcherTemplate>(data);
            }

            var stamp = Assert.IsType<TicketEmailStamp>(context.EmailStamps.Single());
            Assert.Equal((EmailStampDirection.Outgoing, watcher), (stamp.Direction, stamp.To));
            Assert.EndsWith("@example.test", stamp.MessageId);

            var host = container.Resolve<EmailSenderTaskHost>();
            host.Start();
            try
            {
                var sent = WaitForMail();
                Assert.Contains("Walter Watcher", sent);
                Assert.Contains("walter@example.test", sent);
                Assert.Contains("[Helpdesk] #0 Printer is broken - new comment", sent);
                Assert.Contains("## Please respond above this line ##", sent);
                Assert.Contains("Toner replaced", sent);
                Assert.Contains(stamp.MessageId, sent);
                Assert.Empty(context.LocalMessages);
            }
            finally
            {
                Task.WaitAll(host.Stop().Where(loop => loop != null).ToArray());
            }
        }

        private string WaitForMail()
        {
            for (var i = 0; i < 300; i++)
            {
                if (Directory.Exists(_peer.MailFolder) && Directory.GetFiles(_peer.MailFolder).Any())
                    return File.ReadAllText(Directory.GetFiles(_peer.MailFolder).Single());
                Thread.Sleep(100);
            }
            throw new TimeoutException("no mail reached nVision");
        }

        private class MailContext : IEmailDbContext
        {
            public IDbSet<LocalEmailMessage> LocalMessages { get; } = new InMemoryDbSet<LocalEmailMessage>();
            public IDbSet<EmailStamp> EmailStamps { get; set; } = new InMemoryDbSet<EmailStamp>();
        }

        /// <summary>nVision's settings as its Courier module answers them, uncached.</summary>
        private class Settings : INVisionSettingsService
        {
            private readonly ISettingsRemoteModule _remote;

            public Settings(ISettingsRemoteModule remote) => _remote = remote;

            public NVisionSettings Get(bool force = false) => _remote.Get();

            public void ClearCache() { }
        }

        /// <summary>The queue lives in memory, so there is nothing to save.</summary>
        internal class Saves : IUnitOfWork
        {
            public ICoreEventBus EventBus => null;
            public Task<bool> ExecuteCommand<TCommand>(TCommand cmd) where TCommand : ICommand => throw new NotSupportedException();
            public Task<TResult> GetQueryResult<TQuery, TResult>(TQuery cmd) where TQuery : IQuery<TResult> => throw new NotSupportedException();
            public void SaveChanges() { }
            public Task SaveChangesAsync() => Task.CompletedTask;
        }

        private class HostConfig : IEmailSenderHostConfig
        {
            public TimeSpan EmailSenderWaitTimeout => TimeSpan.FromMilliseconds(200);
        }
    }
}
