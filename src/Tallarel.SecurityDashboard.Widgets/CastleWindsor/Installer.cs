/*
 * Registers the widget factory and widget access service in a Windsor container, each with a
 * scoped lifestyle, so one instance is shared within a container scope.
 */
using Tallarel.SecurityDashboard.Widgets;
using Castle.Core.Configuration;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.SecurityDashboard.Widgets.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Consumers resolve these through the interfaces rather than the concrete classes.
            container.Register(Component.For<IWidgetFactory>().ImplementedBy<WidgetFactory>().LifestyleScoped());
            container.Register(Component.For<IWidgetAccessService>().ImplementedBy<WidgetAccessService>().LifestyleScoped());
        }
    }
}
