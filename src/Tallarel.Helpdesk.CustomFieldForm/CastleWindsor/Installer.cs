/*
 * Registers the two repository interfaces with the Castle Windsor container, mapping each to its
 * concrete class with a transient lifestyle.
 */
using Tallarel.Helpdesk.CustomFieldForm.Repository;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.CustomFieldForm.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Transient means Windsor builds a new repository on each resolve rather than sharing
            // one instance.
            container.Register(Component.For<ICustomFieldRepository>()
                .ImplementedBy<CustomFieldRepository>()
                .LifestyleTransient());

            container.Register(Component.For<ICustomFieldFormRepository>()
                .ImplementedBy<CustomFieldFormRepository>()
                .LifestyleTransient());
        }
    }
}
