/*
 * Registers one ActivityAccessLockManager for the module. Its pending-migration check resolves a
 * MigrationService from the kernel on each call and releases it afterwards.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.BusinessView.DataContext;

namespace Tallarel.BusinessView.Utils.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // One lock for the whole module; the pending migrations are counted by the module's
            // migration service.
            container.Register(Component.For<IActivityAccessLockManager>()
                .UsingFactoryMethod(kernel => new ActivityAccessLockManager(() =>
                {
                    // Resolved on each check instead of captured, so the singleton keeps no
                    // MigrationService between checks.
                    var migrationService = kernel.Resolve<MigrationService>();
                    try
                    {
                        return migrationService.PendingMigrationsCount();
                    }
                    finally
                    {
                        // Runs even when counting throws. The exception still reaches WaitOne,
                        // which treats it as not migrated.
                        kernel.ReleaseComponent(migrationService);
                    }
                }))
                .LifestyleSingleton());
        }
    }
}
