using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.FileStreaming.CastleWindsor
{
    /// <summary>
    /// The file-streaming installer the Helpdesk container runs: one channel store for the service,
    /// the transfer service and the cleaner its runners call.
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<FileStreamChannels>().LifestyleSingleton(),
                Component.For<IFileStreamService>().ImplementedBy<FileStreamService>().LifestyleScoped(),
                Component.For<FileStreamCleaner>().LifestyleScoped());
        }
    }
}
