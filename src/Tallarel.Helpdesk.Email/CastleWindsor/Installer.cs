/*
 * Registers the email module's components with a Castle Windsor container, every one with a scoped
 * lifestyle, so resolutions inside one Windsor scope reuse a single instance and a new scope gets
 * fresh ones. Interface registrations map a service to its implementation. In this installer
 * outgoing mail is queued rather than delivered directly, because IEmailSender resolves to the
 * local email repository.
 */
namespace Tallarel.Helpdesk.Email.CastleWindsor
{
    using Tallarel.Helpdesk.DomainCore.Email;
    using Tallarel.Helpdesk.Email;
    using Tallarel.Helpdesk.Email.Incoming;
    using Tallarel.Helpdesk.Email.LocalEmail;
    using Tallarel.Helpdesk.Email.LocalEmail.Serialization;
    using Tallarel.Helpdesk.Email.Persistence;
    using Tallarel.Helpdesk.Email.Templates;
    using Tallarel.Helpdesk.Email.Templates.AssigneeChanged.AdminNotification;
    using Tallarel.Helpdesk.Email.Templates.AssigneeChanged.NewAssigneeNotification;
    using Tallarel.Helpdesk.Email.Templates.AssigneeChanged.OldAssigneeNotification;
    using Tallarel.Helpdesk.Email.Templates.CommentAdded;
    using Tallarel.Helpdesk.Email.Templates.Helpers;
    using Tallarel.Helpdesk.Email.Templates.SuperadminNotification;
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;

    /// <summary>
    /// Representation for a WindsorInstaller.
    /// </summary>
    public class Installer : IWindsorInstaller
    {
        /// <summary>
        /// Registers components in the Windsor Container.
        /// </summary>
        /// <param name="container">The container where to register components.</param>
        /// <param name="store">The Windsor's configuration store.</param>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // One component serves two services, so within a scope IEmailSender and
            // ILocalEmailRepository resolve to the same LocalEmailRepository object, and a Send
            // and a DequeueMessage in that scope share it.
            container.Register(
                Component.For<IEmailSender, ILocalEmailRepository>().ImplementedBy<LocalEmailRepository>().LifestyleScoped());

            // Serializer that LocalEmailRepository uses to turn queued messages into text and
            // back.
            container.Register(
                Component.For<IEmailMessageSerializer>().ImplementedBy<JsonNetEmailMessageSerializer>().LifestyleScoped());

            container.Register(
                Component.For<IResourceAccessor>().ImplementedBy<ResourceAccessor>().LifestyleScoped());

            container.Register(
                Component.For<IIncomingEmailHandler>().ImplementedBy<IncomingEmailHandler>().LifestyleScoped());

            // Stamps are recorded by TicketFromEmailBuilder after each incoming email and queried
            // by it to find the ticket a reply belongs to.
            container.Register(
                Component.For<IEmailStampRepository>().ImplementedBy<EmailStampRepository>().LifestyleScoped());

            container.Register(
                Component.For<ITicketFromEmailBuilder>().ImplementedBy<TicketFromEmailBuilder>().LifestyleScoped());

            // Registered by class with no service interface, so consumers must depend on
            // CommentNotificationGenerator itself; the same holds for the template classes
            // registered below.
            container.Register(
                Component.For<CommentNotificationGenerator>().LifestyleScoped());

            container.Register(
                Component.For<ICannotCreateTicketResponseTemplate>().ImplementedBy<CannotCreateTicketResponseTemplate>().LifestyleScoped());

            // Four registrations in one call; each still maps one template interface to its own
            // implementation.
            container.Register(
                Component.For<ISenderNotFoundSuperadminNotificationTemplate>().ImplementedBy<SenderNotFoundSuperadminNotificationTemplate>().LifestyleScoped(),
                Component.For<ISenderInactiveOrDisabledSuperadminNotificationTemplate>().ImplementedBy<SenderInactiveOrDisabledSuperadminNotificationTemplate>().LifestyleScoped(),
                Component.For<ISenderIsNotAValidUserResponseTemplate>().ImplementedBy<SenderIsNotAValidUserResponseTemplate>().LifestyleScoped(),
                Component.For<ISenderAddressNotUniqueSuperadminNotificationTemplate>().ImplementedBy<SenderAddressNotUniqueSuperadminNotificationTemplate>().LifestyleScoped());

            container.Register(
                Component.For<UserActivatedByAdminNotificationTemplate>().LifestyleScoped());

            container.Register(
                Component.For<AfterTicketCreatedTemplate>().LifestyleScoped());

            container.Register(
                Component.For<TicketAssigneeChangedAdminNotificationTemplate>().LifestyleScoped());

            container.Register(
                Component.For<TicketAssigneeChangedNewAssigneeNotificationTemplate>().LifestyleScoped());

            container.Register(
                Component.For<TicketAssigneeChangedOldAssigneeNotificationTemplate>().LifestyleScoped());
        }
    }
}
