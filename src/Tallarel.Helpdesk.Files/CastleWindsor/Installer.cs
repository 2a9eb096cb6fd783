/*
 * Registers the file repository and the file deletion policy with the Windsor container, each
 * scoped so that everything resolved within one scope shares a single instance.
 */
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;

namespace Tallarel.Helpdesk.Files.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IFileRepository>().ImplementedBy<FileRepository>().LifestyleScoped());
            container.Register(Component.For<IFileDeletionPolicy>().ImplementedBy<FileDeletionPolicy>().LifestyleScoped());
        }
    }
}
