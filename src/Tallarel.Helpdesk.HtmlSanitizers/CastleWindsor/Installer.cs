/*
 * Registers the HTML sanitizers in Castle Windsor, all scoped: a plain input sanitizer, a default
 * formatting configuration, and a formatting sanitizer that a factory method builds and then sets
 * up from that configuration.
 */
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.Helpdesk.DomainCore.Security;
using Tallarel.Helpdesk.HtmlSanitizers.WithFormatter.Config;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.HtmlSanitizers.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IInputSanitizer>().ImplementedBy<PureSanitizer>().LifestyleScoped(),
                               Component.For<IWithFormattingSanitizerConfiguration>().ImplementedBy<DefaultConfiguration>().LifestyleScoped(),
                               Component.For<IWithFormattingSanitizer>()
                                        .UsingFactoryMethod<IWithFormattingSanitizer>(CreateWithFormattingSanitizer)
                                        .LifestyleScoped());
        }

        /// <summary>
        /// The configuration is resolved from the kernel each time a sanitizer is built, so the
        /// registered IWithFormattingSanitizerConfiguration decides how every new formatting
        /// sanitizer is set up.
        /// </summary>
        private IWithFormattingSanitizer CreateWithFormattingSanitizer(IKernel input)
        {
            var sanitizer = new WithFormatter.WithFormattingSanitizer();
            input.Resolve<IWithFormattingSanitizerConfiguration>().Configure(sanitizer);
            return sanitizer;
        }
    }
}
