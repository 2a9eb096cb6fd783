using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.HelpDesk.Statistics;

namespace Tallarel.Helpdesk.StatisticsContext.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // A singleton: the statistics the job stores must be the ones the Courier module reads.
            container.Register(
                Component.For<IStatisticsContext>().ImplementedBy<StatisticsContext>().LifestyleSingleton());
        }
    }
}
