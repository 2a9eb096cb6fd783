/*
 * Registers the category and label repositories with Windsor as scoped components; one
 * CategoryRepository registration serves both ICategoryRepository and
 * ICategoryRepositoryWithDeleted, so a scope shares one instance.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Categories.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<ICategoryRepository, ICategoryRepositoryWithDeleted>().ImplementedBy<CategoryRepository>().LifestyleScoped());
            container.Register(
                Component.For<ILabelRepository>().ImplementedBy<LabelRepository>().LifestyleScoped());
        }
    }
}
