/*
 * Adds two kinds of registration to the base set: every class in this assembly that implements the
 * initializer interface, and a startup initializer for filters.
 */
namespace Tallarel.Helpdesk.CustomFiltering.CastleWindsor
{
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using Core.Domain.Interface.Migrations;
    using Initializers;

    public class Installer : BaseInstaller
    {
        public override void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // WithServiceSelf registers these classes under their own concrete type, so they are
            // resolved by class, not by the interface.
            container.Register(Classes.FromThisAssembly()
                .BasedOn<ICustomFilteringInitializer>()
                .WithServiceSelf()
                .LifestyleScoped());
            container.RegisterStartupInitializer<FiltersInitializer>();
            base.Install(container, store);
        }
    }
}
