/*
 * Registers the report host with Castle Windsor as one shared instance and the report generator
 * once per scope, so every scope's generator feeds the same host queue.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.ReportsGeneratorHost.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IReportsGeneratorHost>().ImplementedBy<ReportsGeneratorHost>().LifestyleSingleton());

            container.Register(
                Component.For<IReportsGenerator>().ImplementedBy<ReportsGenerator>().LifestyleScoped());
        }
    }
}
