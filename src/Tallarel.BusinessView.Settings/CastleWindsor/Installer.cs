/*
 * Registers both settings services with Castle Windsor using a scoped lifestyle. Within one scope,
 * ApplicationSettingsService receives that scope's SettingsService instance through its
 * constructor.
 */
namespace Tallarel.BusinessView.Settings.CastleWindsor 
{
	using Castle.MicroKernel.Registration;
	using Castle.Windsor;

	public class Installer : IWindsorInstaller
	{
	    public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
	    {
            container.Register(Component.For<ISettingsService>().ImplementedBy<SettingsService>().LifestyleScoped());
            container.Register(Component.For<IApplicationSettingsService>().ImplementedBy<ApplicationSettingsService>().LifestyleScoped());
        }
	}
}
