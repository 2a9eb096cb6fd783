/*
 * Registers the ticket module's repositories and services in a Castle Windsor container, all with
 * the scoped lifestyle, so each scope gets its own instance of each component. Windsor calls
 * Install when the installer is applied, and resolving any of these components outside an active
 * scope fails. The final call registers the remote module interface through the
 * RegisterCourierModule extension.
 */
namespace Tallarel.Helpdesk.Tickets.CastleWindsor
{
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using Tallarel.Core.App;
    using Tallarel.Helpdesk.Tickets.Comments;
    using Tallarel.Helpdesk.Tickets.Links;
    using Tallarel.Helpdesk.Tickets.Remote;
    using Tallarel.Helpdesk.Tickets.Assignee;

    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // One component serves both repository interfaces, so within a scope, code asking for
            // either interface gets the same TicketRepository instance.
            container.Register(Component.For<ITicketRepository, ITicketRepositoryWithDeleted>().ImplementedBy<TicketRepository>().LifestyleScoped());
            container.Register(Component.For<ITicketEventRepository>().ImplementedBy<TicketEventRepository>().LifestyleScoped());
            container.Register(Component.For<ITicketCommentAddedEventRepository>().ImplementedBy<TicketCommentAddedEventRepository>().LifestyleScoped());
            container.Register(Component.For<ITicketCommentService>().ImplementedBy<TicketCommentService>().LifestyleScoped());
            container.Register(Component.For<ITicketMergeService>().ImplementedBy<TicketMergeService>().LifestyleScoped());
            container.Register(Component.For<IWatcherService>().ImplementedBy<WatcherService>().LifestyleScoped());
            // As with tickets, a single TicketLinkRepository instance per scope backs both the
            // link repository and its with-deleted variant.
            container.Register(Component.For<ITicketLinkRepository, ITicketLinkWithDeletedRepository>().ImplementedBy<TicketLinkRepository>().LifestyleScoped());
            container.Register(Component.For<ITicketLinkService>().ImplementedBy<TicketLinkService>().LifestyleScoped());
            container.Register(Component.For<IAssigneeService>().ImplementedBy<AssigneeService>().LifestyleScoped());
            container.Register(Component.For<IWatchedTicketsService>().ImplementedBy<WatchedTicketsService>().LifestyleScoped());
            container.Register(Component.For<ITicketApprovalService>().ImplementedBy<TicketApprovalService>().LifestyleScoped());

            container.RegisterCourierModule<ITicketsRemoteModule>();
        }
    }
}
