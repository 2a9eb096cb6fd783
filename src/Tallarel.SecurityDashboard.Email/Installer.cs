/*
 * Registers the URL and message-ID helpers and every IEmailTemplate<> implementation in this
 * assembly with the Windsor container, each with a scoped lifestyle so one instance is shared
 * within a container scope.
 */
using Tallarel.SecurityDashboard.Email.TemplateProcessors;
using Tallarel.SecurityDashboard.Email.Url;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Tallarel.SecurityDashboard.Email;
using Tallarel.Core.Domain.Model.Utils.Email.Template;

namespace Tallarel.SecurityDashboard.Email
{
    public class Installer : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
			container.Register(Castle.MicroKernel.Registration.Component
				.For<UrlGenerator>()
				.LifestyleScoped()
			);
			container.Register(Castle.MicroKernel.Registration.Component
				.For<MessageIdGenerator>()
				.LifestyleScoped()
			);
			// Templates resolve both as their own concrete class and as every interface they
			// implement, so callers can ask for either.
			container.Register(Castle.MicroKernel.Registration.Classes.FromAssembly(GetType().Assembly)
				.BasedOn(typeof(IEmailTemplate<>))
				.WithServiceSelf()
				.WithServiceAllInterfaces()
				.LifestyleScoped()
			);
		}
    }
}
