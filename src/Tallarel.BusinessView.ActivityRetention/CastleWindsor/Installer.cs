/*
 * Registers the cleaner and five cleanup strategies with Castle Windsor, all with a scoped
 * lifestyle. ActivityCleaner gets the strategies as an array and picks each one by its CleanupType
 * property, not by the name used here.
 */
using Tallarel.BusinessView.ActivityRetention.CleanupEngine;
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.BusinessView.ActivityRetention.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IActivityCleaner>()
                .ImplementedBy<ActivityCleaner>()
                .LifestyleScoped());

            // IsDefault makes CleanupByDate the component returned when a single ICleanupStrategy
            // is resolved instead of the whole set.
            container.Register(Component.For<ICleanupStrategy>()
                .ImplementedBy<CleanupByDate>()
                .Named("byDate")
                .IsDefault()
                .LifestyleScoped());

            container.Register(Component.For<ICleanupStrategy>()
                .ImplementedBy<CleanupByUser>()
                .Named("byUser")
                .LifestyleScoped());

            container.Register(Component.For<ICleanupStrategy>()
                .ImplementedBy<CleanupRetention>()
                .Named("Retention")
                .LifestyleScoped());

            container.Register(Component.For<ICleanupStrategy>()
                .ImplementedBy<CleanupTechnicalData>()
                .Named("Technical")
                .LifestyleScoped());

            container.Register(Component.For<ICleanupStrategy>()
                .ImplementedBy<CleanupAll>()
                .Named("All")
                .LifestyleScoped());
        }
    }
}
