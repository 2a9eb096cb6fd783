/*
 * Registers HttpHost and FirewallService with Windsor under their own types, with the default
 * singleton lifestyle, so their constructor dependencies come from the container.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.HttpHost
{
	public class Installer: IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.Register(Component.For<HttpHost>().ImplementedBy<HttpHost>());
			container.Register(Component.For<FirewallService>().ImplementedBy<FirewallService>());
		}
	}
}
