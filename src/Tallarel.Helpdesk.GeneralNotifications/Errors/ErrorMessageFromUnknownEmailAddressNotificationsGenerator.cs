/*
 * Handles a message from an email address that matches no user by sending two emails. The super
 * admin gets the address, subject and content, and the address itself gets a reply saying no
 * ticket could be created. Template data for both is built from the event alone, since there is no
 * sender user to look up. The admin email goes through ProcessAdminOrAgent, whose storage step is
 * StoreNotification below, and the reply is sent by a separate generator.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Generators;
using Tallarel.Core.Domain.Model.Utils.Email.Template;
using Tallarel.Helpdesk.DomainModel.Notifications;
using Tallarel.Helpdesk.Email.DomainEvents;
using Tallarel.Helpdesk.Email.Templates.Errors;
using Tallarel.Helpdesk.Notifications;
using Tallarel.Helpdesk.Users;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;
using Tallarel.nVision.Web.DomainCore.CoreModels;
using Tallarel.nVision.Web.DomainCore.Repository;

namespace Tallarel.Helpdesk.GeneralNotifications.Errors
{
    public class ErrorMessageFromUnknownEmailAddressNotificationsGenerator : ANotificationsGenerator<MessageFromUnknownEmailAddressTemplateData>
    {
        /// <summary>
        /// Sends the CannotCreateTicketSenderTemplate reply to the unknown address.
        /// </summary>
        private readonly IHDEmailGenerator<CannotCreateTicketSenderTemplateData> _cannotCreateTicketGenerator;
        private readonly INotificationRepository _notificationRepository;
        private readonly IUserService _userService;

        public ErrorMessageFromUnknownEmailAddressNotificationsGenerator(
            IUserService userService,
            IHDEmailGenerator<MessageFromUnknownEmailAddressTemplateData> emailGenerator,
            IHDEmailGenerator<CannotCreateTicketSenderTemplateData> cannotCreateTicketGenerator,
            INotificationRepository notificationRepository) : base(emailGenerator)
        {
            _userService = userService;
            _cannotCreateTicketGenerator = cannotCreateTicketGenerator;
            _notificationRepository = notificationRepository;
        }

        public void CreateNotifications(MessageFromUnknownUser messageFromUnknownUser)
        {
            // The super admin is looked up by id on every call and is the only receiver passed to
            // ProcessAdminOrAgent.
            var templateData = new MessageFromUnknownEmailAddressTemplateData
            {
                From = messageFromUnknownUser.FromEmailAddress,
                Subject = messageFromUnknownUser.Subject,
                Content = messageFromUnknownUser.Content,
                SuperAdmin = _userService.Get(_userService.GetSuperAdminId())
            };

            // Only From is filled; with no matching user, Receiver is left unassigned.
            var templateDataCannotCreateTicket = new CannotCreateTicketSenderTemplateData
            {
                From = messageFromUnknownUser.FromEmailAddress,
            };

            ProcessAdminOrAgent<MessageFromUnknownEmailAddressTemplate>(templateData.SuperAdmin, templateData, NotificationType.ErrorMessageFromUnknownEmailAddress_RootAdmin);

            _cannotCreateTicketGenerator.Process<CannotCreateTicketSenderTemplate>(templateDataCannotCreateTicket, NotificationType.ErrorCannotCreateTicketFromEmailMessage_Sender);
        }

        protected override void StoreNotification(Tallarel.Helpdesk.DomainModel.Users.User receiver,
            MessageFromUnknownEmailAddressTemplateData templateData, NotificationType notificationType)
        {
            // The record stores the unknown address exactly as given in the message's From field.
            var notification = new DomainModel.Notifications.Errors.ErrorMessageFromUnknownEmailAddress(receiver, templateData.From);
            _notificationRepository.Add(notification);
        }
    }
}
