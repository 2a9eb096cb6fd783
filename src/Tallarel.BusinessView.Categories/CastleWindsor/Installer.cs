/*
 * Registers the category repository and service with the Windsor container under their interfaces.
 * Both use a scoped lifestyle, so one instance serves each scope.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.BusinessView.Categories.CastleWindsor
{
	public class Installer : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
		{
			container.Register(Component.For<ICategoryRepository>()
				.ImplementedBy<CategoryRepository>()
				.LifestyleScoped());

			container.Register(Component.For<ICategoriesService>()
				.ImplementedBy<CategoriesService>()
				.LifestyleScoped());
		}
	}
}
