/*
 * Extends the base help desk installer with the email-facing services. It adds the email module
 * installer as a dependency and registers the open generic HD email generator. It also registers
 * the user email lookup, notification settings, the builder that turns emails into tickets, and
 * the ticket filter query factory. All base registrations are made before these.
 */
using System;
using Tallarel.HelpDesk.App.Service.Automation;
using Tallarel.HelpDesk.App.Service.EventBus;
using Tallarel.HelpDesk.App.Service.Tickets.Builder;
using Tallarel.HelpDesk.App.Service.Users;
using Tallarel.HelpDesk.App.Service.Utils;
using Tallarel.HelpDesk.App.Service.Utils.Email;
using Tallarel.HelpDesk.Domain.Interface.Settings;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.HelpDesk.App {
    public class FullAppInstaller : BaseAppInstaller {
        /// <summary>
        /// These overrides return the same types as BaseAppInstaller, so the base installer
        /// receives the same choices either way.
        /// </summary>
        public override Type EmailGeneratorType => typeof(CoreEmailGenerator<>);
        public override Type EmailRepositoryType => typeof(EmailRepository);
        public override Type CacheServiceType => typeof(DBCacheService);
        public override Type AuthenticationServiceType => typeof(AuthenticationService);
        public override Type DomainEventSerializerType => typeof(DomainEventSerializer);

        /// <summary>
        /// Declares the email installer as a dependency of this installer.
        /// </summary>
        public FullAppInstaller() {
            AddDependency<Helpdesk.Email.Installer>();
        }

        public override void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) {
            base.Install(container, store);
            // Registers an open generic, so each closed IHDEmailGenerator<T> resolves to the
            // matching HDEmailGenerator<T>.
            container.Register(Component.For(typeof(IHDEmailGenerator<>))
                .ImplementedBy(typeof(HDEmailGenerator<>)).LifestyleScoped());

            container.Register(Component.For<IUserEmailService>().ImplementedBy<UserEmailService>().LifestyleScoped());
            container.Register(Component.For<INotificationSettingsService>()
                .ImplementedBy<Service.Settings.NotificationSettingsService>().LifestyleScoped());

            container.InstallTicketFromEmailBuilder();
            container.Register(Component.For<ITicketFilterQueryFactory>().ImplementedBy<TicketFilterQueryFactory>()
                .LifestyleScoped());
        }
    }
}
