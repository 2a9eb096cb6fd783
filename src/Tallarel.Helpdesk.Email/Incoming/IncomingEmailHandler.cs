/*
 * Turns each incoming email into a ticket or comment through the ticket builder, and answers
 * failures with outgoing mail instead. When the builder throws one of three sender-identity
 * exceptions (no matching user, access denied, or an address shared by several users), the sender
 * gets a "not a valid user" reply and a superadmin gets an alert from the template for that case.
 * Any other exception is logged and answered with a "cannot create ticket" reply. Every outgoing
 * message is built from template data holding the helpdesk name, read from settings each time, and
 * goes out through the one injected sender.
 */
using System;
using System.Linq;
using Tallarel.Helpdesk.DomainCore.Email.Message;
using Tallarel.nVision.Web.DomainCore.Logging;
using Tallarel.Helpdesk.DomainModel.Categories;
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Email.Incoming.Exceptions;
using Tallarel.Helpdesk.Email.Templates;
using Tallarel.Helpdesk.Email.Templates.SuperadminNotification;
using Tallarel.Helpdesk.Settings;

namespace Tallarel.Helpdesk.Email.Incoming
{
    /// <summary>
    /// Collaborators are injected and stored as given; no other state is kept between messages, so
    /// each call to OnNewMessage stands alone.
    /// </summary>
    internal class IncomingEmailHandler: IIncomingEmailHandler
    {
        private readonly IEmailSender _sender;
        private readonly ILogger _logger;
        private readonly ITicketFromEmailBuilder _ticketBuilder;
        private readonly ICannotCreateTicketResponseTemplate _cannotCreateTicketResponseTemplate;
        private readonly ISenderNotFoundSuperadminNotificationTemplate _senderNotFoundSuperadminNotificationTemplate;
        private readonly ISenderInactiveOrDisabledSuperadminNotificationTemplate _senderInactiveOrDisabledSuperadminNotificationTemplate;
        private readonly ISenderIsNotAValidUserResponseTemplate _senderIsNotAValidUserResponseTemplate;
        private readonly ISenderAddressNotUniqueSuperadminNotificationTemplate _senderAddressNotUniqueSuperadminNotificationTemplate;
        private readonly ISettingsService _settingsService;

        public IncomingEmailHandler( IEmailSender sender,
                                      ILoggerFactory loggerFactory,
                                      ITicketFromEmailBuilder ticketBuilder,
                                      ICannotCreateTicketResponseTemplate cannotCreateTicketResponseTemplate,
                                      ISenderNotFoundSuperadminNotificationTemplate senderNotFoundSuperadminNotificationTemplate,
                                      ISenderInactiveOrDisabledSuperadminNotificationTemplate senderInactiveOrDisabledSuperadminNotificationTemplate,
                                      ISenderIsNotAValidUserResponseTemplate senderIsNotAValidUserResponseTemplate,
                                      ISenderAddressNotUniqueSuperadminNotificationTemplate senderAddressNotUniqueSuperadminNotificationTemplate,
                                      ISettingsService settingsService )
        {
            _sender = sender;
            // The logger is taken from the factory once here and reused for every message.
            _logger = loggerFactory.Get();
            _ticketBuilder = ticketBuilder;
            _cannotCreateTicketResponseTemplate = cannotCreateTicketResponseTemplate;
            _senderNotFoundSuperadminNotificationTemplate = senderNotFoundSuperadminNotificationTemplate;
            _senderInactiveOrDisabledSuperadminNotificationTemplate = senderInactiveOrDisabledSuperadminNotificationTemplate;
            _senderIsNotAValidUserResponseTemplate = senderIsNotAValidUserResponseTemplate;
            _senderAddressNotUniqueSuperadminNotificationTemplate = senderAddressNotUniqueSuperadminNotificationTemplate;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Any failure to turn the mail into a ticket or comment is handled here and never
        /// rethrown, so one bad mail does not stop processing of the rest.
        /// </summary>
        public void OnNewMessage( IncomingEmailMessage message )
        {
            try
            {
                // Any exception from the builder leaves the try block, and one of the catch
                // clauses below picks the replies.
                _ticketBuilder.AddTicketOrCommentFromMessage(message);
            }
            catch (SenderNotFoundException)
            {
                // The reply to the sender goes out before the superadmin alert, so if sending the
                // reply throws, the alert is not sent.
                SendSenderNotValidUserResponse(message);
                // No single user is known for this case, so the overload without a mail sender is
                // used.
                NotifySuperadmin(message, _senderNotFoundSuperadminNotificationTemplate);
            }
            catch (AccessDeniedException e)
            {
                SendSenderNotValidUserResponse(message);
                // Passing e.User selects the overload whose data has a Sender field, so the alert
                // names the user that the access check refused.
                NotifySuperadmin(message, _senderInactiveOrDisabledSuperadminNotificationTemplate, e.User);
            }
            catch (AddressMatchingMultipleUsersException)
            {
                SendSenderNotValidUserResponse(message);
                // Several users match the address and none is chosen, so the alert has no Sender.
                NotifySuperadmin(message, _senderAddressNotUniqueSuperadminNotificationTemplate);
            }
            catch (Exception e)
            {
                // Only exceptions other than the three above reach here, because the more specific
                // catch clauses come first. The exception is logged before the generic reply is
                // sent, and no superadmin alert follows.
                _logger.Error(e, "Cannot create ticket from an email");
                SendCannotCreateTicketFromMailResponse(message);
            }
        }

        private void SendCannotCreateTicketFromMailResponse ( IncomingEmailMessage incomingMessage )
        {
            var template = _cannotCreateTicketResponseTemplate;
            // The helpdesk name is read from settings when the reply is built, so a changed name
            // shows in the next reply without restarting.
            var data = new CannotCreateTicketResponseTemplate.TemplateData
            {
                HelpdeskName = _settingsService.Get().Appearance.HelpdeskName,
                IncomingEmail = incomingMessage
            };

            // Produce turns the filled data into an outgoing message, which is passed straight to
            // the sender with no queueing here.
            var outMessage = template.Produce(data);

            _sender.Send(outMessage);
        }

        private void SendSenderNotValidUserResponse(IncomingEmailMessage incomingMessage )
        {
            var template = _senderIsNotAValidUserResponseTemplate;
            var data = new SenderIsNotAValidUserResponseTemplate.TemplateData
            {
                HelpdeskName = _settingsService.Get().Appearance.HelpdeskName,
                IncomingMessage = incomingMessage
            };

            var outMessage = template.Produce(data);

            _sender.Send(outMessage);
        }

        /// <summary>
        /// Used for alerts whose data has no known user, as when no user or several users match the
        /// address.
        /// </summary>
        private void NotifySuperadmin<TTemplateData> ( IncomingEmailMessage message, ISuperadminNotificationTemplate<TTemplateData> template )
            where TTemplateData : SuperadminNotificationTemplateData, new()
        {
            // Only the fields shared by all alerts are set here; the template then decides what
            // the alert says.
            var data = GetTemplateData<TTemplateData> ( message );

            var outMessage = template.Produce(data);

            _sender.Send(outMessage);
        }

        /// <summary>
        /// The constraint requires data with a Sender field, so only templates built on that data
        /// type can be passed in.
        /// </summary>
        private void NotifySuperadmin<TTemplateData> ( IncomingEmailMessage message, ISuperadminNotificationTemplate<TTemplateData> template, DomainModel.Users.User mailSender)
            where TTemplateData : WithMailSenderSuperadminNotificationTemplateData, new()
        {
            // The shared fields come from GetTemplateData first, because that method sees only the
            // message and not the user.
            var data = GetTemplateData<TTemplateData>(message);

            // Sender is set last, after the shared fields, and is the only field this overload
            // adds.
            data.Sender = mailSender;

            var outMessage = template.Produce(data);

            _sender.Send(outMessage);
        }

        /// <summary>
        /// Fills the fields every superadmin alert shares from the incoming mail and the current
        /// helpdesk name, which is read again on each call.
        /// </summary>
        private TTemplateData GetTemplateData<TTemplateData> ( IncomingEmailMessage message )
            where TTemplateData : SuperadminNotificationTemplateData, new()
        {
            // The new() constraint lets this generic method create the data object itself, so one
            // helper serves every superadmin template data type.
            return new TTemplateData
            {
                HelpdeskName = _settingsService.Get().Appearance.HelpdeskName,
                From = message.From,
                Subject = message.Subject,
                Content = message.Content
            };
        }
    }
}
