/*
 * Registers TemplateEngine as a singleton in the Windsor container, so all resolvers share one
 * engine and its compiled-template cache.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Core.RazorTemplate
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component
                    .For<TemplateEngine>()
                    .LifestyleSingleton()
            );
        }
    }
}
