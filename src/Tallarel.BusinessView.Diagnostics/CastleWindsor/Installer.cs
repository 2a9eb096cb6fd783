/*
 * Registers BussinessViewDiagnosticsService in a Castle Windsor container as the implementation of
 * IBussinessViewDiagnosticsService. Its scoped lifestyle shares one instance within each container
 * scope.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.Diagnostics.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component
                    .For<IBussinessViewDiagnosticsService>()
                    .ImplementedBy<BussinessViewDiagnosticsService>()
                    .LifestyleScoped());
        }
    }
}
