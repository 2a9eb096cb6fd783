using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.HelpDesk.Handle
{
    /// <summary>
    /// The installer of the Helpdesk handlers that the Helpdesk container runs. It registers
    /// nothing: the command and query handlers (Tallarel.HelpDesk.CQHandle) are made known by the
    /// Helpdesk infrastructure installers and the domain-event handlers by the handlers installer.
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
        }
    }
}
