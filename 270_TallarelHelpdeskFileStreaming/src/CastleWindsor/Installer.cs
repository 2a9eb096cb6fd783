using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.FileStreaming.CastleWindsor
{
    /// <summary>
    /// The file-streaming installer the Helpdesk container runs. The module's own classes (the
    /// stream channels and their cleaner) are in no file of this tree, so it has nothing to register.
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
        }
    }
}
