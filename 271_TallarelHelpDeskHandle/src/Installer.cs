using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.HelpDesk.Handle
{
    /// <summary>
    /// The installer of the Helpdesk handler part that the Helpdesk container runs. Its command and
    /// query handlers (Tallarel.HelpDesk.CQHandle) are made known by the Helpdesk infrastructure
    /// installers and its domain-event handlers by the handlers installer; the rest of the part
    /// (its decorators) is in no file of this tree, so there is nothing left to register here.
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
        }
    }
}
