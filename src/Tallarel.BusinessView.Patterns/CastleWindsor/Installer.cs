/*
 * Registers the pattern module's repositories, services, default-data sources and XML provider
 * with a Castle Windsor container so that they can be resolved by interface. Apart from the
 * assembly scan, every registration uses a scoped lifestyle, so the parts resolved within one
 * scope share instances, including the data context the repositories depend on.
 */
using Tallarel.BusinessView.Categories;
using Tallarel.BusinessView.Patterns.Repository;
using Tallarel.BusinessView.Patterns.Resources;
using Tallarel.BusinessView.Patterns.Service;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.Patterns.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {

            container.Register(Component.For<IApplicationPatternRepository>()
                .ImplementedBy<ApplicationPatternRepository>().LifestyleScoped());
            container.Register(Component.For<ICategoryPatternRepository>()
                .ImplementedBy<CategoryPatternRepository>().LifestyleScoped());
            container.Register(Component.For<IWebsitePatternRepository>()
                .ImplementedBy<WebsitePatternRepository>().LifestyleScoped());

            container.Register(Component.For<IPatternService>().ImplementedBy<PatternService>().LifestyleScoped());
            
            container.Register(Component.For<IDefaultCategoryService>()
                .ImplementedBy<DefaultCategoryService>().LifestyleScoped());



            // Registers every class in the assembly containing IDefaultCategories that implements
            // it, exposed through its interfaces; no lifestyle is set, so Windsor's default
            // applies.
            container.Register(Classes.FromAssemblyContaining<IDefaultCategories>().BasedOn<IDefaultCategories>()
                .WithService.FromInterface());



            // DefaultData backs two services, and the explicit names keep the two registrations of
            // the same implementation type from clashing under Windsor's default component name.
            container.Register(Component.For<IDefaultWebsitesData>()
                .ImplementedBy<DefaultData>().Named("websitesData").LifestyleScoped());
            container.Register(Component.For<IDefaultApplicationsData>()
                .ImplementedBy<DefaultData>().Named("applicationsData").LifestyleScoped());
            container.Register(Component.For<Resources.Provider.IDataProvider>()
                .ImplementedBy<Resources.Provider.XmlProvider>().LifestyleScoped());

        }
    }
}
