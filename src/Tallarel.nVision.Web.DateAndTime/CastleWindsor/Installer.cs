/*
 * Registers the date and time services in the Windsor container, so DateRangeProvider gets
 * DateTimeZones injected and services read the clock through IDateTimeProvider.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.nVision.Web.DateAndTime.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IDateTimeProvider>().ImplementedBy<DateTimeProvider>());
            // Registered by its concrete class, not an interface, so consumers depend on
            // DateTimeZones directly.
            container.Register(Component.For<DateTimeZones>().ImplementedBy<DateTimeZones>());
            container.Register(Component.For<IDateRangeProvider>().ImplementedBy<DateRangeProvider>());
        }
    }
}
