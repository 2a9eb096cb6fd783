/*
 * Registers the ticket assignment components with a Windsor container: the repository, the filters
 * grouping for TicketAssignment and the context provider, all with scoped lifestyle so each scope
 * gets its own instances.
 */
using Tallarel.Helpdesk.DomainCore;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.TicketAssignments.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // One component serves both repository interfaces, so within a scope they resolve to
            // the same TicketAssignmentRepository instance.
            container.Register(Component.For<ITicketAssignmentRepository, ITicketAssignmentRepositoryWithDeleted>()
                .ImplementedBy<TicketAssignmentRepository>().LifestyleScoped());
            container.Register(Component.For<IFiltersGrouping<TicketAssignment>>()
                .ImplementedBy<TicketAssignmentFiltersGrouping>().LifestyleScoped());

            container.Register(Component.For<TicketAssignmentContextProvider>().LifestyleScoped());            
        }
    }
}
