/*
 * Registers this assembly's email components with a Castle Windsor container: the URL builder, the
 * message-ID generator, every template class based on IEmailTemplate<> and the three ticket
 * presenters. Everything except UrlGenerator is scoped, so templates and presenters resolved in
 * one scope share a single MessageIdGenerator.
 */
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.Email.Templates.Tickets;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.Helpdesk.Email.Url;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace Tallarel.Helpdesk.Email;

public class Installer : IWindsorInstaller
{
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        container.Register(Component.For<UrlGenerator>().LifestyleTransient());
        container.Register(Component.For<MessageIdGenerator>().LifestyleScoped());

        // Self plus all interfaces lets a template be resolved by its concrete type or by
        // IEmailTemplate<TData>.
        container.Register(Classes.FromAssembly(GetType().Assembly)
            .BasedOn(typeof(IEmailTemplate<>))
            .WithServiceSelf()
            .WithServiceAllInterfaces()
            .LifestyleScoped());
        
        container.Register(Component.For<TicketCommentPresenter>().LifestyleScoped());
        container.Register(Component.For<TicketArticlePresenter>().LifestyleScoped());
        container.Register(Component.For<TicketAttachmentPresenter>().LifestyleScoped());
    }
}
