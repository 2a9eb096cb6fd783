using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.Core.App.Service.Utils;
using Tallarel.Core.App.Service.Utils.Log;
using Tallarel.Core.Domain.Interface.Utils;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Core.App
{
    /// <summary>
    /// Services every container shares, installed once in the Courier container (the modules'
    /// parent) or in a module container that stands alone.
    /// </summary>
    public class CommonInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The factory is proxied through LoggerCache, so each logger name is created once.
            container.Register(
                Component.For<LoggerCache>().LifestyleSingleton(),
                Component.For<ILoggerFactory>().ImplementedBy<NLogLoggerFactory>().Interceptors<LoggerCache>().LifestyleSingleton(),
                Component.For<ITimeCacheService>().ImplementedBy<MemoryTimeCacheService>().LifestyleSingleton());
        }
    }
}
