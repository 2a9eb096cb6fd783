/*
 * Registers the interoperability persistence services with a Windsor container: the RDBMS data
 * context, the migration service and the origin context. The data context and the origin context
 * are both scoped, so a data context built inside a scope receives that scope's origin context
 * instance. The migration service is transient, so each resolve gets a new instance.
 */
using Tallarel.Core.Domain.Model;
using Tallarel.Interoperability.DataContext;
using Tallarel.Interoperability.Domain;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Interoperability.DataContext.CastleWindsor
{
    public class Installer: IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The filter accepts every type, which here is only RdbmsDataContext. It is exposed
            // under all its interfaces and its own type, and the factory method builds it from the
            // resolved config and origin context.
            container.Register(
                Classes.From(typeof(RdbmsDataContext))
                    .Where(t => true)
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .Configure(c => c.UsingFactoryMethod(input => new RdbmsDataContext(input.Resolve<IRdbmsConfig>(), input.Resolve<IOriginContext>())))
                    .LifestyleScoped()
            );

            container.Register(
                Component.For<MigrationService>()
                    .LifestyleTransient()
            );

            container.Register(
                Component.For<IOriginContext>()
                    .ImplementedBy<Domain.OriginContext>()
                    .LifestyleScoped()
            );
        }
    }
}
