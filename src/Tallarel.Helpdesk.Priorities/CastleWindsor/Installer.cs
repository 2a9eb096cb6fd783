/*
 * Registers PriorityRepository with the Windsor container under both repository interfaces, so one
 * scoped instance answers requests for either within a scope.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Priorities.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IPriorityRepository, IPriorityRepositoryWithDeleted>().ImplementedBy<PriorityRepository>().LifestyleScoped()
                );
        }
    }
}
