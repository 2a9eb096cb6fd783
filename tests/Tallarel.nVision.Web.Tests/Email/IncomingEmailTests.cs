/*
 * Feeds incoming mail to IIncomingEmailCourierHandler, resolved from a Windsor container with the
 * Helpdesk module installers and the incoming-mail builder. Every data set behind it lives in one
 * in-memory context. xUnit constructs the class for each test and disposes it afterwards, so each
 * test gets a fresh container, context, bus and scope. The asserts read the context's sets and the
 * events the bus collected. They cover duplicate mails, replies that become comments, follow-ups
 * to closed tickets, and error events for senders who may not open tickets.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;
using Tallarel.Core.App;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.Domain.Entity.Utils.Email;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Core.Domain.Model.Utils.Email;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments;
using Tallarel.Helpdesk.DomainModel.DevicesAndDepartments.FixedAssets;
using Tallarel.Helpdesk.DomainCore.File;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.Files;
using Tallarel.Helpdesk.Files.Config;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Links;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.App;
using Tallarel.HelpDesk.App.Service.Tickets.Builder;
using Tallarel.HelpDesk.App.Service.Utils.Email;
using Tallarel.HelpDesk.Domain;
using Tallarel.HelpDesk.Domain.Handlers.Courier.Email;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.nVision.Web.Tests.Helpdesk;
using Xunit;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Tallarel.Core.Domain;
using DomainModelUser = Tallarel.Helpdesk.DomainModel.Users.User;

namespace Tallarel.nVision.Web.Tests.Email
{
    /// <summary>
    /// The rules of a mail that nVision hands to the service, through the Courier handler the
    /// program registers (InstallTicketFromEmailBuilder) and the Helpdesk repositories of their
    /// own installers: the same mail once, a comment on a reply, a follow-up on a reply to a closed
    /// ticket, an error event for a sender who is no single active user.
    /// </summary>
    public class IncomingEmailTests : IDisposable
    {
        /// <summary>
        /// Container, context and bus belong to this test instance, so no state carries over
        /// between tests.
        /// </summary>
        private readonly WindsorContainer _container = new WindsorContainer();
        private readonly Context _context = new Context();
        private readonly Bus _bus = new Bus();
        /// <summary>
        /// Opened after installation and held for the test, so scoped components such as the
        /// repository and the origin context resolve; Dispose ends it before disposing the
        /// container.
        /// </summary>
        private readonly IDisposable _scope;

        /// <summary>
        /// The active end user whose mail becomes tickets and comments.
        /// </summary>
        private readonly DomainModelUser _anna = new DomainModelUser { Id = 1, Email = "anna@example.test", Emails = "", Activated = true, Enabled = true, UserRoleHd = UserRoleHd.EndUser };
        /// <summary>
        /// Enabled is false, so mail from this user is expected to raise
        /// MessageFromDisabledOrNotActivatedUser instead of creating a ticket.
        /// </summary>
        private readonly DomainModelUser _bob = new DomainModelUser { Id = 2, Email = "bob@example.test", Emails = "", Activated = true, Enabled = false, UserRoleHd = UserRoleHd.Agent };

        public IncomingEmailTests()
        {
            // Seeded as the default category and priority, the only ones available to tickets
            // built from mail here.
            _context.Categories.Add(new Category("General", isDefault: true));
            _context.Priorities.Add(new Priority(name: "Normal") { Default = true });
            Install(_container);
            _scope = _container.BeginScope();
        }

        /// <summary>
        /// What the Helpdesk container holds for incoming mail: the handler and builder of
        /// InstallTicketFromEmailBuilder, the repositories of their modules' installers, and the
        /// data context, event bus and nVision's users as the test keeps them.
        /// </summary>
        private void Install(IWindsorContainer container)
        {
            // With allowEmptyCollections false, a dependency on a collection of components does
            // not resolve when no component of that type is registered.
            container.Kernel.Resolver.AddSubResolver(new CollectionResolver(container.Kernel, false));
            container.Install(new global::Tallarel.Helpdesk.Tickets.CastleWindsor.Installer(), new global::Tallarel.Helpdesk.Categories.CastleWindsor.Installer(),
                new global::Tallarel.Helpdesk.Priorities.CastleWindsor.Installer(), new global::Tallarel.Helpdesk.Files.CastleWindsor.Installer(),
                new global::Tallarel.Helpdesk.DevicesAndDepartments.CastleWindsor.Installer());
            // Registers the incoming-mail handler and ticket builder the way the program registers
            // them.
            container.InstallTicketFromEmailBuilder();
            // One Context instance serves every data-context interface, so whatever any repository
            // writes lands in the same sets the asserts read.
            container.Register(
                Component.For<ITicketContext>().Forward<ITicketLinkContext, ICategoriesContext, IPrioritiesContext, IFileContext>()
                    .Forward<IEmailDbContext, IDeviceContext>().Instance(_context),
                Component.For<IEventBus>().Instance(_bus),
                Component.For<IUserService>().Instance(new Users(_anna, _bob)),
                Component.For<IFileConfiguration>().Instance(new FileConfiguration()),
                Component.For<HelpDesk.Domain.IOriginContext, IOriginCoreContext>().ImplementedBy<HelpDesk.Domain.OriginContext>().LifestyleScoped(),
                Component.For<IUnitOfWork>().Instance(new InMemoryUnitOfWork()),
                Component.For<IEmailRepository>().ImplementedBy<EmailRepository>().LifestyleScoped(),
                Component.For<IHDModuleConfig, ICoreModuleConfig>().ImplementedBy<HDModuleConfig>(),
                Component.For<IUserEmailService>().ImplementedBy<UserEmailService>().LifestyleScoped());
            // Registers a logger factory only when no installer did, avoiding a second
            // registration of the same service.
            if (!container.Kernel.HasComponent(typeof(ILoggerFactory)))
                container.Register(Component.For<ILoggerFactory>().ImplementedBy<NLogLoggerFactory>());
        }

        public void Dispose()
        {
            _scope.Dispose();
            _container.Dispose();
        }

        /// <summary>
        /// Resolves the handler from the open scope and hands it one mail.
        /// </summary>
        private void Receive(IncomingEmailMessage message) => _container.Resolve<IIncomingEmailCourierHandler>().OnNewMessage(message);

        /// <summary>
        /// Builds a mail addressed to the helpdesk; tests set either plain content or html, and
        /// inReplyTo becomes a one-element list or stays null.
        /// </summary>
        private static IncomingEmailMessage Mail(string from, string messageId, string subject, string content = null, string html = null, string inReplyTo = null) =>
            new IncomingEmailMessage
            {
                From = from, MessageId = messageId, Subject = subject, Content = content, ContentHtml = html,
                To = new[] { "helpdesk@example.test" }, InReplyTo = inReplyTo == null ? null : new[] { inReplyTo }
            };

        [Fact]
        public void MailFromAUser_BecomesATicket_AndTheSameMailAgainIsSkipped()
        {
            // The sender is in display-name form; the handler still matches it to the test user by
            // address.
            var mail = Mail("Anna <anna@example.test>", "<m1@example.test>", "Printer is broken", "It prints nothing.");

            Receive(mail);
            // The second delivery has the same Message-ID and must change nothing, leaving one
            // ticket and one stamp.
            Receive(mail);

            var ticket = _context.Tickets.Single();
            // The original mail is attached to the ticket as an .eml file named after the subject.
            Assert.Equal("Printer is broken.eml", ticket.Attachments.Single().Name);
            var stamp = Assert.IsType<TicketEmailStamp>(_context.EmailStamps.Single());
            // The stamp records the incoming Message-ID that later replies reference through
            // In-Reply-To.
            Assert.Equal((EmailStampDirection.Incoming, "<m1@example.test>"), (stamp.Direction, stamp.MessageId));
        }

        [Fact]
        public void ReplyToATicketMail_BecomesAComment_WithoutTheQuoteBelowTheMarker()
        {
            Receive(Mail("anna@example.test", "<m1@example.test>", "Printer is broken", "It prints nothing."));
            var ticket = _context.Tickets.Single();

            // In-Reply-To names the first mail's Message-ID, which ties the reply to its ticket;
            // the marker paragraph and everything after it are cut from the comment.
            Receive(Mail("anna@example.test", "<m2@example.test>", "RE: Printer is broken", html:
                "<html><body><p>Still broken after restart.</p><p>## Please respond above this line ##</p><p>Agent wrote: did you restart it?</p></body></html>",
                inReplyTo: "<m1@example.test>"));

            Assert.Single(_context.Tickets);
            var comment = ticket.Events.OfType<TicketCommentAddedEvent>().Single();
            Assert.Contains("Still broken after restart.", comment.Content);
            Assert.DoesNotContain("respond above", comment.Content);
            Assert.DoesNotContain("did you restart it", comment.Content);
            // The comment's origin is the same user object IUserService returned.
            Assert.Same(_anna, comment.Origin.User);
        }

        [Fact]
        public void ReplyWrittenBesideTheMarkerInOneElement_KeepsTheReply()
        {
            Receive(Mail("anna@example.test", "<m1@example.test>", "Printer is broken", "It prints nothing."));
            var ticket = _context.Tickets.Single();

            // Reply, marker and quote share one body element separated by <br>, so the cut must
            // split inside that element and still keep the text before the marker.
            Receive(Mail("anna@example.test", "<m2@example.test>", "RE: Printer is broken", html:
                "<html><body>Still broken after restart.<br>## Please respond above this line ##<br>Agent wrote: did you restart it?</body></html>",
                inReplyTo: "<m1@example.test>"));

            var comment = ticket.Events.OfType<TicketCommentAddedEvent>().Single();
            Assert.Contains("Still broken after restart.", comment.Content);
            Assert.DoesNotContain("did you restart it", comment.Content);
        }

        [Fact]
        public void ReplyToAClosedTicket_OpensAFollowUpTicketLinkedToIt()
        {
            Receive(Mail("anna@example.test", "<m1@example.test>", "Printer is broken", "It prints nothing."));
            var closed = _context.Tickets.Single();
            // Closes the ticket directly in memory, so the next reply refers to a closed ticket.
            closed.Status = TicketStatus.Closed;

            // The reply's subject carries "RE:", yet the follow-up takes the closed ticket's plain
            // subject.
            Receive(Mail("anna@example.test", "<m2@example.test>", "RE: Printer is broken", "It is broken again.", inReplyTo: "<m1@example.test>"));

            var followUp = _context.Tickets.Single(t => t != closed);
            Assert.Equal("Printer is broken", followUp.Subject);
            var link = _context.TicketLinks.Single();
            // A Continuation link runs from the closed ticket to the new one, and the closed
            // ticket gets no comment.
            Assert.Equal((TicketLinkType.Continuation, closed, followUp), (link.Type, link.Source, link.Target));
            Assert.Empty(closed.Events.OfType<TicketCommentAddedEvent>());
        }

        [Fact]
        public void MailFromAnUnknownOrDisabledSender_MakesNoTicket_ButRaisesItsErrorEvent_AndAReplyToASystemMailIsDropped()
        {
            // The first sender is not a listed user; the second is listed but disabled.
            Receive(Mail("eve@example.test", "<m1@example.test>", "Hello", "Spam"));
            Receive(Mail("bob@example.test", "<m2@example.test>", "Hi", "From a disabled agent"));

            Assert.Empty(_context.Tickets);
            // No stamps are written either, so a rejected mail is not recorded as processed.
            Assert.Empty(_context.EmailStamps);
            var unknown = _bus.Events.OfType<MessageFromUnknownUser>().Single();
            Assert.Equal(("eve@example.test", "Hello"), (unknown.FromEmailAddress, unknown.Subject));
            // The disabled-user event carries that user's Id, 2.
            Assert.Equal(2, _bus.Events.OfType<MessageFromDisabledOrNotActivatedUser>().Single().DisabledOrNotActivatedUserId);

            // An ErrorEmailStamp marks a mail the system sent; a reply referring to it is dropped
            // and opens no ticket.
            _context.EmailStamps.Add(new ErrorEmailStamp(_anna, "<error@example.test>"));
            Receive(Mail("anna@example.test", "<m3@example.test>", "RE: Cannot create ticket", "Thanks", inReplyTo: "<error@example.test>"));
            Assert.Empty(_context.Tickets);
        }

        /// <summary>
        /// Implements every data-context interface the installed modules use, with each set held in
        /// memory.
        /// </summary>
        private class Context : ITicketContext, ITicketLinkContext, ICategoriesContext, IPrioritiesContext, IFileContext, IEmailDbContext, IDeviceContext
        {
            public IDbSet<TicketEvent> TicketEvents { get; } = new InMemoryDbSet<TicketEvent>();
            public IDbSet<Ticket> Tickets { get; } = new InMemoryDbSet<Ticket>();
            public IDbSet<TicketCustomField> TicketCustomFields { get; } = new InMemoryDbSet<TicketCustomField>();
            public IDbSet<TicketAsset> TicketAssets { get; } = new InMemoryDbSet<TicketAsset>();
            public IDbSet<global::Tallarel.Helpdesk.DomainModel.CustomFields.CustomField> CustomFields { get; } = new InMemoryDbSet<global::Tallarel.Helpdesk.DomainModel.CustomFields.CustomField>();
            public IDbSet<TicketLink> TicketLinks { get; set; } = new InMemoryDbSet<TicketLink>();
            public IDbSet<Category> Categories { get; } = new InMemoryDbSet<Category>();
            public IDbSet<global::Tallarel.Helpdesk.DomainModel.CategoryFolder.CategoryFolder> CategoryFolders { get; } = new InMemoryDbSet<global::Tallarel.Helpdesk.DomainModel.CategoryFolder.CategoryFolder>();
            public IDbSet<Label> Labels { get; } = new InMemoryDbSet<Label>();
            public IDbSet<Priority> Priorities { get; } = new InMemoryDbSet<Priority>();
            public IDbSet<File> Files { get; } = new InMemoryDbSet<File>();
            public IDbSet<LocalEmailMessage> LocalMessages { get; } = new InMemoryDbSet<LocalEmailMessage>();
            public IDbSet<EmailStamp> EmailStamps { get; set; } = new InMemoryDbSet<EmailStamp>();
            public IDbSet<Department> Departments { get; set; } = new InMemoryDbSet<Department>();
            public IDbSet<Device> Devices { get; set; } = new InMemoryDbSet<Device>();
            public IDbSet<FixedAsset> FixedAssets { get; set; } = new InMemoryDbSet<FixedAsset>();
            public IDbSet<FixedAssetType> FixedAssetTypes { get; set; } = new InMemoryDbSet<FixedAssetType>();
            public IDbSet<FixedAssetStatus> FixedAssetStatus { get; set; } = new InMemoryDbSet<FixedAssetStatus>();
            public IDbSet<FixedAssetTypeFolder> FixedAssetTypeFolders { get; set; } = new InMemoryDbSet<FixedAssetTypeFolder>();
        }

        /// <summary>The events the handlers host would run, kept in the order they were raised.</summary>
        private class Bus : IEventBus
        {
            /// <summary>
            /// Trigger appends the events instead of running handlers, so tests read them in the
            /// order they were raised.
            /// </summary>
            public List<object> Events { get; } = new List<object>();

            public void Trigger<TDomainEvent>(IEnumerable<TDomainEvent> domainEvents) where TDomainEvent : class, IDomainEvent =>
                Events.AddRange(domainEvents);

            /// <summary>
            /// Handler registrations are ignored.
            /// </summary>
            public void Register<TDomainEvent>(global::Tallarel.Core.Domain.DomainScopeEvent<TDomainEvent> a) where TDomainEvent : global::Tallarel.Core.Domain.Model.EventBus.IDomainEvent { }
        }

        /// <summary>The Helpdesk's users as nVision lists them.</summary>
        private class Users : IUserService
        {
            private readonly DomainModelUser[] _users;

            public Users(params DomainModelUser[] users) => _users = users;

            public IQueryable<DomainModelUser> GetUsers() => _users.AsQueryable();
            /// <summary>
            /// Single throws for an Id that is not one of the test users.
            /// </summary>
            public DomainModelUser Get(int id) => _users.Single(u => u.Id == id);
            /// <summary>
            /// Filters and ordering are ignored; both overloads return every test user.
            /// </summary>
            public IQueryable<DomainModelUser> GetUsers(IEnumerable<IFilter<DomainModelUser>> filters) => GetUsers();
            public IQueryable<DomainModelUser> GetUsers(IEnumerable<IFilter<DomainModelUser>> filters, IOrder<DomainModelUser> ordering) => GetUsers();
            public IQueryable<DomainModelUser> GetUsersByRole(UserRoleHd userRoleHd) => GetUsers().Where(u => u.UserRoleHd == userRoleHd);
            /// <summary>
            /// Returns false and a null user for an unknown Id.
            /// </summary>
            public bool TryGetUser(int id, out DomainModelUser user) => (user = _users.SingleOrDefault(u => u.Id == id)) != null;
            public DomainModelUser GetReplacementUser(int replacementUserId) => Get(replacementUserId);
            public DomainModelUser GetWithDeleted(int userId) => Get(userId);
            public IQueryable<DomainModelUser> GetUsersWithDeleted() => GetUsers();
            /// <summary>
            /// Returns 0 as the super-admin Id, which matches neither test user.
            /// </summary>
            public int GetSuperAdminId() => 0;
        }

        /// <summary>The test keeps everything in memory, so there is nothing to save.</summary>
        private class InMemoryUnitOfWork : IUnitOfWork
        {
            /// <summary>
            /// EventBus is null and commands and queries throw, so the incoming-mail path must not
            /// use them for these tests to pass.
            /// </summary>
            public ICoreEventBus EventBus => null;
            public Task<bool> ExecuteCommand<TCommand>(TCommand cmd) where TCommand : ICommand => throw new NotSupportedException();
            public Task<TResult> GetQueryResult<TQuery, TResult>(TQuery query) where TQuery : IQuery<TResult> => throw new NotSupportedException();
            public void SaveChanges() { }
            public Task SaveChangesAsync() => Task.CompletedTask;
        }

        private class FileConfiguration : IFileConfiguration
        {
            /// <summary>
            /// The size cap is 1 &lt;&lt; 20, which is 1,048,576.
            /// </summary>
            public int FileMaxSize => 1 << 20;
            public IEnumerable<ImageSize> FileThumbnailSizes => Enumerable.Empty<ImageSize>();
        }
    }
}
