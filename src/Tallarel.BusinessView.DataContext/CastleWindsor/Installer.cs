/*
 * Sets up the Windsor container for this data layer. RdbmsDataContext is built by a factory from
 * the resolved IRdbmsConfig and IOriginContext and is shared within a scope. The data initializer,
 * two startup initializers and a transient MigrationService are registered alongside it.
 */
using Tallarel.BusinessView.DataContext.Initializers;
using Tallarel.Core.Domain.Interface.Migrations;
using Tallarel.Core.Domain.Model;
using Tallarel.BusinessView.Domain;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.DataContext.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Classes.From with an always-true filter picks out just RdbmsDataContext. Registering
            // it under all its interfaces and its own type means each of those services resolves
            // to the one scoped instance. The factory method chooses the constructor arguments
            // explicitly.
            container.Register(
                Classes.From(typeof (RdbmsDataContext))
                    .Where(t => true)
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .Configure(c => c.UsingFactoryMethod(
                        (input) =>
                        new RdbmsDataContext(input.Resolve<IRdbmsConfig>(), input.Resolve<IOriginContext>())))
                    .LifestyleScoped());

            container.RegisterDataInitializer<BusinessViewDbInitializer>();
            container.RegisterStartupInitializer<EnsureUnknownApplicationStartupInitializer>();
            container.RegisterStartupInitializer<UpdateDefaultCategoriesAndApplicationsPatternsStartupInitializer>();

            // Transient, so each resolve of MigrationService creates a new instance.
            container.Register(Component.For<MigrationService>().LifestyleTransient());
        }
    }
}
