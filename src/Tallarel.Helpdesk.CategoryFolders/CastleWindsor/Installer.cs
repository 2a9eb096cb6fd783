/*
 * Registers the category-folder repository, the three category-folder services and the depth
 * configuration with a Castle Windsor container, binding each interface to one concrete class.
 */
using Tallarel.Helpdesk.CategoryFolders.Config;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.CategoryFolders.CastleWindsor;

public class Installer : IWindsorInstaller
{
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        // Every registration here uses the scoped lifestyle, so Windsor hands out one instance per
        // active scope and components resolved within the same scope share it.
        container.Register(Component.For<ICategoryFolderRepository>().ImplementedBy<CategoryFolderRepository>().LifestyleScoped());
        container.Register(Component.For<ICategoryFolderService>().ImplementedBy<CategoryFolderService>().LifestyleScoped());
        container.Register(Component.For<ICategoryFolderTreeService>().ImplementedBy<CategoryFolderTreeService>().LifestyleScoped());
        container.Register(Component.For<ICategoryFolderCombinedCategoryService>().ImplementedBy<CategoryFolderCombinedCategoryService>().LifestyleScoped());
        container.Register(Component.For<ICategoryFoldersConfig>().ImplementedBy<CategoryFoldersConfig>().LifestyleScoped());
    }
}
