/*
 * Registers the URL and message-id helpers and every email template in this assembly with the
 * Windsor container. All of them use the scoped lifestyle, so one instance is shared within each
 * scope.
 */
using Tallarel.BusinessView.Email.Url;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.BusinessView.Email.Templates;
using Tallarel.BusinessView.Email.Helper;

namespace Tallarel.BusinessView.Email
{
    public class Installer : IWindsorInstaller
    {
        /// <summary>
        /// Each template is registered as its own class and as all its interfaces, so it resolves
        /// by concrete type or through IEmailTemplate&lt;T&gt;.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<UrlGenerator>().LifestyleScoped());
            // The shown templates take a MessageIdGenerator in their constructors, so it must be
            // registered for them to resolve.
            container.Register(Component.For<MessageIdGenerator>().LifestyleScoped());

            // Register all email templates
            container.Register(Classes.FromAssembly(GetType().Assembly)
                .BasedOn(typeof(IEmailTemplate<>))
                .WithServiceSelf()
                .WithServiceAllInterfaces()
                .LifestyleScoped()
            );

        }
    }
}
