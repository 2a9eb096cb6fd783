/*
 * Registers ProductivitySuggestionRepository with Castle Windsor as the implementation of
 * IProductivitySuggestionRepository, with a scoped lifestyle so each container scope resolves one
 * shared instance.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.ProductivitySuggestions.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IProductivitySuggestionRepository>()
                    .ImplementedBy<ProductivitySuggestionRepository>()
                    .LifestyleScoped());
        }
    }
}
