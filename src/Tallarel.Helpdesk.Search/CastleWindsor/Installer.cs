/*
 * Registers the helpdesk search services with a Castle Windsor container, mapping each search
 * interface to its concrete implementation so callers can resolve them by interface.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.Helpdesk.Application.Search;

namespace Tallarel.Helpdesk.Search.CastleWindsor
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Every registration uses LifestyleScoped, so resolutions within one container scope
            // share an instance and each new scope gets its own instance.
            container.Register(
                Component.For<ITicketSearchService>().ImplementedBy<TicketSearchService>().LifestyleScoped()
            );
            container.Register(
                Component.For<ITicketCommentSearchService>().ImplementedBy<TicketCommentSearchService>().LifestyleScoped()
            );
            container.Register(
                Component.For<IAttachmentSearchService>().ImplementedBy<AttachmentSearchService>().LifestyleScoped()
            );

            container.Register(
                Component.For<IArticleSearchService>().ImplementedBy<ArticleSearchService>().LifestyleScoped()
            );
            container.Register(
                Component.For<IChatSearchService>().ImplementedBy<ChatSearchService>().LifestyleScoped()
            );
        }
    }
}
