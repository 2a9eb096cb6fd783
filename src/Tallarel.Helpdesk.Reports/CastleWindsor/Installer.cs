/*
 * Registers the report services with Castle Windsor, all with a scoped lifestyle. Within one
 * scope, every resolve of a service returns the same instance.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Reports.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IReportRepository>().ImplementedBy<ReportRepository>().LifestyleScoped());
            // Registered as its own concrete class, so callers resolve ReportProcessor directly
            // rather than through an interface.
            container.Register(Component.For<ReportProcessor>().ImplementedBy<ReportProcessor>().LifestyleScoped());
            container.Register(Component.For<IReportCheckSumProvider>().ImplementedBy<ReportCheckSumProvider>().LifestyleScoped());
            container.Register(Component.For<IReportBuilderFactory>().ImplementedBy<ReportBuilderFactory>().LifestyleScoped());
            // Scans this assembly, internal classes included, and registers every IReportBuilder
            // implementation under that interface. A new builder class is picked up without
            // editing this installer.
            container.Register(Classes.FromThisAssembly().IncludeNonPublicTypes().BasedOn<IReportBuilder>().WithServiceFromInterface(typeof(IReportBuilder)).LifestyleScoped());
        }
    }
}
