/*
 * Extends a Castle Windsor container with one call that registers what builds tickets from
 * incoming e-mail: the builder, the stamp repository, the incoming-mail courier handler, a
 * formatting sanitizer, the HTML and plain-text description builders, and each IAutoContentRemover
 * class in this assembly. Most are scoped, so they resolve only inside an active Windsor scope.
 */
using Tallarel.Helpdesk.DomainCore.Secure;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.AutoContentRemovers;
using Tallarel.HelpDesk.App.Service.Tickets.Builder.TicketDescriptionBuilders.Html.Sanitizer;
using Tallarel.HelpDesk.Domain.Handlers.Courier.Email;
using Tallarel.HelpDesk.Domain.Interface.Tickets.Builder;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.HelpDesk.App.Service.Utils.Email;
using Tallarel.Core.Domain.Interface.Utils.Email;
using Castle.MicroKernel.Registration;
using Castle.Windsor;

namespace Tallarel.HelpDesk.App.Service.Tickets.Builder
{
    public static class InstallerExtensions
    {
        /// <summary>
        /// Registers the email-to-ticket builder and its helpers; call this once per container.
        /// </summary>
        public static void InstallTicketFromEmailBuilder(this IWindsorContainer container)
        {
            // The two description builders get Windsor's default singleton lifestyle, so one
            // instance is shared, while the sanitizer is transient and is new on each resolve. The
            // final scan also takes non-public classes and registers each one under all its
            // interfaces.
            container.Register(
                Component.For<ITicketFromEmailBuilder>()
                    .ImplementedBy<TicketFromEmailBuilder>()
                    .LifestyleScoped(),
                // Named, since the core installer already registers EmailRepository (as the
                // IEmailRepository) under its type name.
                Component.For<IEmailStampRepository>()
                    .ImplementedBy<EmailRepository>()
                    .Named("EmailStampRepository")
                    .LifestyleScoped(),
                Component.For<IIncomingEmailCourierHandler>()
                    .ImplementedBy<IncomingEmailCourierHandler>()
                    .LifestyleScoped(),
                Component.For<IWithFormattingSanitizer>().ImplementedBy<WithFormattingSanitizer>()
                    .LifestyleTransient(),
                Component.For<FromHtmlDescriptionBuilder>(),
                Component.For<FromPlainTextDescriptionBuilder>(),
                Classes.FromThisAssembly().IncludeNonPublicTypes().BasedOn<IAutoContentRemover>()
                    .WithServiceAllInterfaces().LifestyleScoped()
            );
        }
    }
}
